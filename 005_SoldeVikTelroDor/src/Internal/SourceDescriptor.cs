/*
 * Extends SourceProperties with a second feature source and an active flag, both plain stored
 * values that start as null and false.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal;

internal class SourceDescriptor : SourceProperties
    {
    private FeatureSource source2;
    private bool isActive;
    public FeatureSource Source2 { get => source2; set => source2 = value; }
    public bool IsActive { get => isActive; set => isActive = value; }
    }
