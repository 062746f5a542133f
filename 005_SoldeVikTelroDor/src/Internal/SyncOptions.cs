/*
 * Holds the settings for a sync job as plain get/set properties on top of SourceProperties. It
 * does no validation and sets no defaults beyond the language's own, so lists and strings are null
 * and flags are false until set. The lists and the FeatureSource are stored by reference rather
 * than copied, so later changes the caller makes to those objects show through here.
 */
using System.Collections.Generic;
using ArcGIS.Core.Data;
using SoldeVik.Core.Data;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SyncOptions : SourceProperties
    {
        /// <summary>
        /// Null until assigned, so code that enumerates InputFields must handle the unset case.
        /// </summary>
        private List<IFieldDefinition> inputFields;
        private Distance mapping;
        private FeatureSource destination;
        private bool skipInvalid;
        private List<IFieldDefinition> extraFields;
        private bool overwrite;
        private string outputName;
        public List<IFieldDefinition> InputFields
        {
            get
            {
                return inputFields;
            }
            set
            {
                inputFields = value;
            }
        }
        public Distance Mapping
        {
            get
            {
                return mapping;
            }
            set
            {
                mapping = value;
            }
        }
        public FeatureSource Destination
        {
            get
            {
                return destination;
            }
            set
            {
                destination = value;
            }
        }
        /// <summary>
        /// The flag is only stored here, and nothing in this class reads it or acts on it.
        /// </summary>
        public bool SkipInvalid
        {
            get
            {
                return skipInvalid;
            }
            set
            {
                skipInvalid = value;
            }
        }
        public List<IFieldDefinition> ExtraFields
        {
            get
            {
                return extraFields;
            }
            set
            {
                extraFields = value;
            }
        }
        /// <summary>
        /// Like SkipInvalid, this flag is a stored value with no behaviour attached in this class.
        /// </summary>
        public bool Overwrite
        {
            get
            {
                return overwrite;
            }
            set
            {
                overwrite = value;
            }
        }
        public string OutputName
        {
            get
            {
                return outputName;
            }
            set
            {
                outputName = value;
            }
        }
    }
}
