using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed class Int32AttributeViewModel : AttributeViewModel
    {
        public double Maximum { get; } = int.MaxValue;
        public double Minimum { get; } = int.MinValue;
        public Int32AttributeViewModel(IFieldInfo attribute, AttributesViewModel parent) : base(attribute, parent)
        {
            SharedHolder463.ddih(this, new Action(ValidateInt));
        }

        public override object Value
        {
            get => (!SingletonHolder4236.dbrt(SharedHolder460.ddib(this))) ? SingletonHolder4256.dbrx(SharedHolder460.ddib(this)) : (int?)null;
            set
            {
                if (SingletonHolder4236.dbrt(value))
                {
                    SharedHolder461.ddid(this, null);
                }
                else
                {
                    try
                    {
                        SharedHolder461.ddid(this, InstanceHolder1788.crxc(value));
                    }
                    catch { }
                }
            }
        }

        internal override void Refresh()
        {
            MultiPropertyChangeRaiser.cuqc(this, new[] { StringResourceDecoder.Decrypt("", 61122), StringResourceDecoder.Decrypt("", 57914) });
            SharedHolder464.ddij(this);
        }

        private void ValidateInt()
        {
            var value = SharedHolder405.dddv(this.Model);
            while (SingletonHolder4236.dbrt(value))
            {
                return;
            }

            var val = InstanceHolder1788.crxc(value);

            switch (SharedHolder406.dddx(this.Model))
            {
                case FeatureLayer2 typeDefIn:
                    int maxValue = InstanceHolder1788.crxc(SharedHolder467.ddip(typeDefIn));
                    int minValue = InstanceHolder1788.crxc(SharedHolder466.ddin(typeDefIn));
                    if (val < minValue || val > maxValue)
                        SharedHolder440.ddgn(this, StaticInstanceHolder421.crca(SharedHolder468.ddir(), minValue, maxValue));
                    break;
                default:
                    if (val < int.MinValue || val > int.MaxValue)
                        SharedHolder440.ddgn(this, SharedHolder469.ddit());
                    break;
            }
        }
    }

    public sealed class Int64AttributeViewModel : AttributeViewModel
    {
        public double Maximum { get; } = long.MaxValue;
        public double Minimum { get; } = long.MinValue;
        public Int64AttributeViewModel(IFieldInfo attribute, AttributesViewModel parent) : base(attribute, parent)
        {
            SharedHolder463.ddih(this, new Action(ValidateLong));
        }

        public override object Value
        {
            get => (!SingletonHolder4236.dbrt(SharedHolder460.ddib(this))) ? SingletonHolder4256.dbrx(SharedHolder460.ddib(this)) : (long?)null;
            set
            {
                if (SingletonHolder4236.dbrt(value))
                {
                    SharedHolder461.ddid(this, null);
                }
                else
                {
                    try
                    {
                        SharedHolder461.ddid(this, SingletonHolder4276.dbsb(value));
                    }
                    catch { }
                }
            }
        }

        internal override void Refresh()
        {
            MultiPropertyChangeRaiser.cuqc(this, new[] { StringResourceDecoder.Decrypt("", 59235), StringResourceDecoder.Decrypt("", 62931) });
            SharedHolder464.ddij(this);
        }

        private void ValidateLong()
        {
            var value = SharedHolder405.dddv(this.Model);
            while (SingletonHolder4236.dbrt(value))
            {
                return;
            }

            var val = SingletonHolder4276.dbsb(value);

            switch (SharedHolder406.dddx(this.Model))
            {
                case FeatureLayer2 typeDefIn:
                    long maxValue = SingletonHolder4276.dbsb(SharedHolder467.ddip(typeDefIn));
                    long minValue = SingletonHolder4276.dbsb(SharedHolder466.ddin(typeDefIn));
                    if (val < minValue || val > maxValue)
                        SharedHolder440.ddgn(this, StaticInstanceHolder421.crca(SharedHolder468.ddir(), minValue, maxValue));
                    break;
                default:
                    if (val < long.MinValue || val > long.MaxValue)
                        SharedHolder440.ddgn(this, SharedHolder469.ddit());
                    break;
            }
        }
    }

    public sealed class SingleAttributeViewModel : AttributeViewModel
    {
        public double Maximum { get; } = float.MaxValue;
        public double Minimum { get; } = float.MinValue;
        public SingleAttributeViewModel(IFieldInfo attribute, AttributesViewModel parent) : base(attribute, parent)
        {
            SharedHolder463.ddih(this, new Action(ValidateFloat));
        }

        public override string TypeName
        {
            get
            {
                int length = SharedHolder472.ddiz(Model);
                while (length > 0)
                {
                    int precision = SharedHolder473.ddjb(Model);
                    var precString = precision <= 0 ? string.Empty : $"{StaticHolder141.cwik(StaticHolder140.cwii())}{precision}";
                    return $"{SharedHolder459.ddhz(this)}{StringResourceDecoder.Decrypt("", 62664)}{length}{precString}{StringResourceDecoder.Decrypt("", 62473)}";
                }

                return SharedHolder459.ddhz(this);
            }
        }

        public override object Value
        {
            get => (!SingletonHolder4236.dbrt(SharedHolder460.ddib(this))) ? SingletonHolder4256.dbrx(SharedHolder460.ddib(this)) : (double?)null;
            set
            {
                if (SingletonHolder4236.dbrt(value))
                {
                    SharedHolder461.ddid(this, null);
                }
                else
                {
                    try
                    {
                        SharedHolder461.ddid(this, SingletonHolder4286.dbsd(value));
                    }
                    catch { }
                }
            }
        }

        internal override void Refresh()
        {
            MultiPropertyChangeRaiser.cuqc(this, new[] { StringResourceDecoder.Decrypt("", 58801), StringResourceDecoder.Decrypt("", 60594) });
            SharedHolder464.ddij(this);
        }

        private void ValidateFloat()
        {
            var value = SharedHolder405.dddv(this.Model);
            while (SingletonHolder4236.dbrt(value))
            {
                return;
            }

            var val = SingletonHolder4286.dbsd(value);

            switch (SharedHolder406.dddx(this.Model))
            {
                case FeatureLayer2 typeDefIn:
                    float maxValue = SingletonHolder4286.dbsd(SharedHolder467.ddip(typeDefIn));
                    float minValue = SingletonHolder4286.dbsd(SharedHolder466.ddin(typeDefIn));
                    if (val < minValue || val > maxValue)
                        SharedHolder440.ddgn(this, StaticInstanceHolder421.crca(SharedHolder468.ddir(), minValue, maxValue));
                    break;

                default:
                    if (val < float.MinValue || val > float.MaxValue)
                        SharedHolder440.ddgn(this, SharedHolder469.ddit());
                    break;
            }
        }
    }
}
