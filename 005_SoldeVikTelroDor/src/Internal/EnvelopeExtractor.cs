namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands back the host object that a wrapper of the part stands for (the object itself when it already is one), or default.
/// </summary>
internal static class EnvelopeExtractor
{
    public static T Unwrap<T>(object a) => a switch
    {
        T value => value,
        IValueWrapper<T> holder => holder.Value,
        IWrapper<T> adapter => adapter.Inner,
        _ => default,
    };

    public static T Unwrap<T>(this ILayer a) => Unwrap<T>((object)a);

    public static T cgqk<T>(object a) => Unwrap<T>(a);

    public static T GetValue<T>(object a) => Unwrap<T>(a);
}
