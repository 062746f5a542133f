namespace SoldeVik.TelroDor.Objects.Data;

public sealed class QueryClauses
{
    public string WhereClause { get; set; }

    public string PrefixClause { get; set; }

    public string PostfixClause { get; set; }
}
