/*
 * Base for collectors that asynchronously gather report items; subclasses get a Label field preset
 * to the platform newline.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal;

public abstract class InfoCollector
{
    protected readonly string Label = Environment.NewLine;

    public abstract Task<List<ReportItem>> CollectInfo();
}
