/*
 * Reads and writes a set of schema-data groups and named data entries as XML. LoadFrom replaces
 * both lists with items parsed from the given element's children, dropping schema groups that have
 * no URL or no items and entries that have no name. ToXml writes whichever lists are set into a
 * new element, with all schema groups first and then all entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ExtendedDataSet
    {
        internal const string ElementTag = "ExtendedData";

        private List<SchemaData> dataItems;
        private List<DataItem> dataEntries;

        public ExtendedDataSet()
        {
        }

        public List<SchemaData> DataItems
        { get => dataItems; set => dataItems = value; }

        public List<DataItem> DataEntries
        { get => dataEntries; set => dataEntries = value; }

        protected internal void LoadFrom(XElement element)
        {
            // A null element throws before either list is replaced, so the previously loaded data
            // stays intact.
            if (element == null)
            {
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58674));
            }

            List<XElement> schemaElements = element.Elements(StringResourceDecoder.Decrypt("", 61396)).ToList();
            // Capacity counts every candidate child, including the ones the filters below skip.
            DataItems = new List<SchemaData>(schemaElements.Count);
            foreach (XElement dataChild in schemaElements)
            {
                SchemaData schemaData = new SchemaData();
                schemaData.ReadXml(dataChild);
                // A group without a URL is dropped even when it carries items.
                if (string.IsNullOrEmpty(schemaData.Url))
                {
                    continue;
                }

                // For example, a group with a URL, zero simple items and one array item is kept.
                if ((schemaData.SimpleDataItems != null && schemaData.SimpleDataItems.Count > 0)
                    || (schemaData.SimpleArrayItems != null && schemaData.SimpleArrayItems.Count > 0))
                {
                    DataItems.Add(schemaData);
                }
            }

            List<XElement> entryElements = element.Elements(StringResourceDecoder.Decrypt("", 57399)).ToList();
            DataEntries = new List<DataItem>(entryElements.Count);
            foreach (XElement entryChild in entryElements)
            {
                DataItem dataItem = new DataItem();
                dataItem.ReadXml(entryChild);
                if (!string.IsNullOrEmpty(dataItem.Name))
                {
                    DataEntries.Add(dataItem);
                }
            }
        }

        protected internal XElement ToXml()
        {
            XElement element = new XElement(StringResourceDecoder.Decrypt("", 62908));
            // Null lists are skipped, so an unloaded instance yields an empty element.
            if (DataItems != null)
            {
                foreach (SchemaData schemaData in DataItems)
                {
                    element.Add(schemaData.ToXElement());
                }
            }
            if (DataEntries != null)
            {
                foreach (DataItem dataItem in DataEntries)
                {
                    // Entries always follow every schema group, whatever their order in the XML
                    // that was loaded.
                    element.Add(dataItem.ToXml());
                }
            }
            return element;
        }
    }
}
