/*
 * Pairs an integer code and a name with a field list that starts empty and cannot be reassigned.
 */
namespace SoldeVik.TelroDor.Tools.DomainManager;

using System.Collections.Generic;

public class Subtype
{
    public Subtype(int code, string name)
    {
        this.Code = code;
        this.Name = name;
    }

    public int Code { get; set; }
    public string Name { get; set; }

    public List<Field> Fields { get; } = [];
}
