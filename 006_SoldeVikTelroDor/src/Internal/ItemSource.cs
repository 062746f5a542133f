/*
 * Pairs a primary document with an optional secondary one. Each document gets its own locator, and
 * the kind of locator depends on whether the file extension matches a decoded value. Schemas
 * passed to Attach go into both documents. Resolve copies the styles gathered by the index into
 * each document and then has each locator write its document, primary first. Items and Lookups are
 * two independent translators, and Generation is a plain settable counter.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ItemSource {
    private readonly bool isArchive;
    private readonly ResourceLocator primaryLocator;
    private readonly ResourceLocator secondaryLocator;
    private int generation;
    private readonly DocumentContainer primaryDocument;
    private readonly DocumentContainer secondaryDocument;
    private readonly KmlStyleWriter index;
    private readonly ITranslator items = new UniqueNameGenerator();
    private readonly ITranslator lookups = new UniqueNameGenerator();

    public ItemSource(string file, bool withSecondary) {
        string extension = Path.GetExtension(file);

        // The comparison ignores case. isArchive must be set before the CreateLocator calls below,
        // because that method reads it.
        isArchive = string.Equals(extension, StringDecoder.Decode("", 61596), StringComparison.OrdinalIgnoreCase);

        var primary = new DocumentContainer();
        primaryDocument = primary;
        primaryLocator = CreateLocator(file);

        if (withSecondary) {
            var secondary = new DocumentContainer();
            secondaryDocument = secondary;
            // The secondary file sits beside the primary: same directory, the primary's name
            // followed by a decoded suffix, then the original extension.
            secondaryLocator = CreateLocator(Path.Combine(Path.GetDirectoryName(file), string.Concat(Path.GetFileNameWithoutExtension(file), StringDecoder.Decode("", 59507), extension)));
        }

        // The index is built last and receives this instance.
        index = new KmlStyleWriter(this);
    }

    private ResourceLocator CreateLocator(string path) {
        if (!isArchive)
            return new DirectoryLocator(path);
        return new KmlExportWriter(path);
    }

    public ITranslator Items => items;

    public ITranslator Lookups => lookups;

    public int Generation {
        get => generation;
        set => generation = value;
    }

    public DocumentContainer PrimaryDocument => primaryDocument;

    public DocumentContainer SecondaryDocument => secondaryDocument;

    public KmlStyleWriter Index => index;

    public void Attach(Schema schema) {
        PrimaryDocument.Documents.Add(schema);
        DocumentContainer secondary = SecondaryDocument;
        if (secondary == null)
            return;
        secondary.Documents.Add(schema);
    }

    public string GetLocation() {
        return primaryLocator.GetResolvedPath();
    }

    public void Resolve() {
        Dictionary<string, StyleSelector> styles = Index.Styles;
        // Index.Styles may be null, and in that case neither document's style list is touched.
        Dictionary<string, StyleSelector>.ValueCollection values = styles != null ? styles.Values : null;
        if (values != null)
            (PrimaryDocument.Styles ??= new List<StyleSelector>()).AddRange(values);
        primaryLocator.BindTo(PrimaryDocument);

        DocumentContainer secondary = SecondaryDocument;
        if (secondary == null)
            return;
        if (values != null)
            (secondary.Styles ??= new List<StyleSelector>()).AddRange(values);
        secondaryLocator.BindTo(secondary);
    }
}
