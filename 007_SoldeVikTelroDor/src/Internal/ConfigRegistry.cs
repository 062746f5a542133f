/*
 * Keeps one shared registry, created on first use, that loads GPX documents from XML files and
 * stores at most one segment formatter per data type. Load reads the file through an XmlReader
 * that already knows one namespace prefix, then hands the root element to GpxDocument.ReadXml.
 * TryLoad wraps Load and turns any exception into a false result. Register and Resolve share the
 * formatters dictionary, keyed by the generic type argument.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ConfigRegistry
{
	private static ConfigRegistry instance;

	private readonly Dictionary<Type, ISegmentFormatter> formatters = new Dictionary<Type, ISegmentFormatter>();

	public static ConfigRegistry Instance
	{
		get
		{
			// The first call to Instance creates the registry, and every later call returns that
			// same object.
			ConfigRegistry obj = instance;
			if (obj == null)
			{
				obj = (instance = new ConfigRegistry());
			}
			return obj;
		}
	}

	private ConfigRegistry()
	{
	}

	public Dataset CreateEmpty()
	{
		return new GpxDocument();
	}

	public Dataset Load(string path)
	{
		XDocument doc = LoadDocument(path);
		GpxDocument obj = new GpxDocument();
		obj.ReadXml(doc.Root);
		return obj;
	}

	public bool TryLoad(string path, out Dataset dataset)
	{
		dataset = null;
		try
		{
			// This returns true only when Load gives back a non-null dataset; any exception lands
			// in the empty catch, which leaves dataset null and returns false.
			return (dataset = Load(path)) != null;
		}
		catch
		{
		}
		return false;
	}

	private XDocument LoadDocument(string path)
	{
		XmlNamespaceManager namespaceManager = null;
		XmlParserContext context = null;
		XmlReaderSettings settings = new XmlReaderSettings();
		settings.NameTable = new NameTable();
		namespaceManager = new XmlNamespaceManager(settings.NameTable);
		// Declaring the prefix here and passing it through the parser context lets the file use
		// that prefix without declaring it itself.
		namespaceManager.AddNamespace(StringDecryptor.DecryptString("", 57441), StringDecryptor.DecryptString("", 61544));
		context = new XmlParserContext(null, namespaceManager, "", XmlSpace.Default);
		XmlReader reader = XmlReader.Create(path, settings, context);
		try
		{
			return XDocument.Load(reader);
		}
		finally
		{
			reader?.Dispose();
		}
	}

	public void Register<T>(SegmentFormatterBase<T> formatter)
	{
		// The indexer overwrites any existing entry, so registering a second formatter for the
		// same T replaces the first.
		formatters[typeof(T)] = formatter;
	}

	internal SegmentFormatterBase<T> Resolve<T>()
	{
		if (formatters.Count == 0)
		{
			return null;
		}
		if (formatters.TryGetValue(typeof(T), out var value))
		{
			// The as cast yields null when the stored formatter is not a SegmentFormatterBase<T>.
			return value as SegmentFormatterBase<T>;
		}
		return null;
	}
}
