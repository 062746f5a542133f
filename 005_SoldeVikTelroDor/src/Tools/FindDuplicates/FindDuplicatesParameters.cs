/*
 * Holds the settings for one duplicate-finding run as a mutable object: which fields to compare,
 * how to sort, what to do with the duplicates found, whether Z and M take part, and which
 * tolerances apply. Apart from SortFields, every value is a plain get/set pair with no validation
 * or side effect. A caller fills the object before handing it on and reads back exactly what it
 * stored. It extends FeatureConversionParametersEx for any shared conversion settings.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Tools.SortFeatures;

namespace SoldeVik.TelroDor.Tools.FindDuplicates
{
    public class FindDuplicatesParameters : FeatureConversionParametersEx
    {
        /// <summary>
        /// Stays null until CompareFields is assigned. The setter stores the given sequence itself,
        /// so a lazily evaluated query is enumerated again each time a consumer iterates it.
        /// </summary>
        private IEnumerable<string> compareFields;
        /// <summary>
        /// Created once in the constructor and never replaced, so SortFields is never null and
        /// callers change the sort order by editing this holder in place.
        /// </summary>
        private readonly FieldOrderHolder sortFields;
        private bool removeDuplicates;
        private bool copyDuplicatesOnly;
        private bool useGroupIndexes;
        private string indexFieldName;
        private bool hasZ;
        private bool hasM;
        /// <summary>
        /// CompareZ and CompareM are stored independently of HasZ and HasM, and CopyDuplicatesOnly
        /// independently of RemoveDuplicates. No combination is rejected here, so whatever reads
        /// these flags decides how conflicting ones interact.
        /// </summary>
        private bool compareZ;
        private bool compareM;
        /// <summary>
        /// Both tolerances are nullable and stay null until set, which lets a caller tell "not
        /// given" apart from an explicit 0.0.
        /// </summary>
        private double? xyToleranceValue;
        /// <summary>
        /// Holds the default value of the Units enum until ToleranceUnits is assigned.
        /// </summary>
        private SoldeVik.TelroDor.Units toleranceUnits;
        private double? zToleranceValue;

        public FindDuplicatesParameters()
        {
            this.sortFields = new FieldOrderHolder();
        }

        public IEnumerable<string> CompareFields
        {
            get
            {
                return this.compareFields;
            }
            set
            {
                this.compareFields = value;
            }
        }
        public FieldOrderHolder SortFields
        {
            get
            {
                return this.sortFields;
            }
        }
        public bool RemoveDuplicates
        {
            get
            {
                return this.removeDuplicates;
            }
            set
            {
                this.removeDuplicates = value;
            }
        }
        public bool CopyDuplicatesOnly
        {
            get
            {
                return this.copyDuplicatesOnly;
            }
            set
            {
                this.copyDuplicatesOnly = value;
            }
        }
        public bool UseGroupIndexes
        {
            get
            {
                return this.useGroupIndexes;
            }
            set
            {
                this.useGroupIndexes = value;
            }
        }
        public string IndexFieldName
        {
            get
            {
                return this.indexFieldName;
            }
            set
            {
                this.indexFieldName = value;
            }
        }
        public bool HasZ
        {
            get
            {
                return this.hasZ;
            }
            set
            {
                this.hasZ = value;
            }
        }
        public bool HasM
        {
            get
            {
                return this.hasM;
            }
            set
            {
                this.hasM = value;
            }
        }
        public bool CompareZ
        {
            get
            {
                return this.compareZ;
            }
            set
            {
                this.compareZ = value;
            }
        }
        public bool CompareM
        {
            get
            {
                return this.compareM;
            }
            set
            {
                this.compareM = value;
            }
        }
        public double? XYToleranceValue
        {
            get
            {
                return this.xyToleranceValue;
            }
            set
            {
                this.xyToleranceValue = value;
            }
        }
        public Units ToleranceUnits
        {
            get
            {
                return this.toleranceUnits;
            }
            set
            {
                this.toleranceUnits = value;
            }
        }
        public double? ZToleranceValue
        {
            get
            {
                return this.zToleranceValue;
            }
            set
            {
                this.zToleranceValue = value;
            }
        }
    }
}
