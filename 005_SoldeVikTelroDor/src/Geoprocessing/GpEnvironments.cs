/*
 * Provides one shared GpEnvironments object, built once in the static constructor, together with a
 * process-wide mutable Env string dictionary; ProcessOnlySelection always reports true.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Geoprocessing;

public sealed class GpEnvironments
{
    private static readonly GpEnvironments _instance;

    public static Dictionary<string, string> Env;

    public bool ProcessOnlySelection => true;

    private GpEnvironments()
    {
    }

    static GpEnvironments()
    {
        _instance = new GpEnvironments();
        Env = new Dictionary<string, string>();
    }

    public static GpEnvironments Instance => _instance;
}
