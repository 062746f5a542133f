namespace SoldeVik.TelroDor.Tools.Statistics;

public abstract class SelectFunction<T>
{
    /// <summary>
    ///     Combines current functions with another one.
    /// </summary>
    /// <param name="nextFunc">Function to combine with.</param>
    /// <returns>A new combined function.</returns>
    public SelectFunction<T> CombineWith(SelectFunction<T> nextFunc) => new ArrgegateSelectFunction<T>(this, nextFunc);

    internal virtual bool IsCorrect(T statistics) => true;
}

public class ArrgegateSelectFunction<T>(SelectFunction<T> func1, SelectFunction<T> func2) : SelectFunction<T>
{
    private readonly SelectFunction<T> _func1 = func1;
    private readonly SelectFunction<T> _func2 = func2;

    internal override bool IsCorrect(T statistics) =>
        _func1.IsCorrect(statistics) &&
        _func2.IsCorrect(statistics);
}
