/*
 * Converts one bound value between its stored form and XML elements, choosing a branch from the
 * generic type T0. Locate turns a value into elements in the namespace from asx.glm, and Extract
 * reads an element back into a value. For the ayd.gvy and IGpxSerializable branches both
 * directions work through text: Locate takes a string and Extract returns a string. The static
 * Type fields are the comparands for those type tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal sealed class XmlValueConverter<T0> : ParameterBinding {
    private static readonly Type BoolType = typeof(bool);
    private static readonly Type DoubleType = typeof(double);
    private static readonly Type IntType = typeof(int);
    private static readonly Type StringType = typeof(string);
    private static readonly Type DateTimeType = typeof(DateTime);
    private static readonly Type SerializableType = typeof(IGpxSerializable);

    public override XElement[] Locate(object value) {
        XNamespace ns = asx.glm(ayc.gvw(this));
        Type type = typeof(T0);

        // Here value is cast to string outside any try, so a non-string value throws before any
        // element is built. Each space-separated part becomes one item of the type from ayf.gwc.
        if (ayd.gvy(type)) {
            List<XElement> elements = aye.gwa();
            Type itemType = ayf.gwc(type);
            string[] parts = StringSplitter.Split((string)value, ' ', StringSplitOptions.None);
            for (int index = 0; index < parts.Length; index++) {
                string part = parts[index];
                // A part that fails to build or serialize is dropped by the empty catch. The
                // result can therefore hold fewer elements than there are parts, down to none.
                try {
                    IGpxSerializable item = (IGpxSerializable)aii.fqj(itemType);
                    IGpxLink link = item as IGpxLink;
                    if (link != null) {
                        ayg.gwe(link, part);
                    }
                    XElement element = ayh.gwg(item, ns);
                    ayi.gwi(elements, element);
                } catch {
                }
            }
            return ayj.gwk(elements);
        }

        // For a single IGpxSerializable type, the item is filled from the string only when it is
        // an IGpxLink. Any exception, including a failed string cast, gives an empty array instead
        // of propagating.
        if (afy.flo(type).Contains(SerializableType)) {
            try {
                IGpxSerializable item = (IGpxSerializable)aii.fqj(type);
                IGpxLink link = item as IGpxLink;
                if (link != null) {
                    ayg.gwe(link, (string)value);
                }
                XElement element = ayh.gwg(item, ns);
                return new XElement[] { element };
            } catch {
                return new XElement[0];
            }
        }

        // The value is unboxed, so it must be a DateTime. It is formatted through aym.gwq and
        // HashInput.Compute with fixed strings before being written.
        if (ayk.gwm(type, DateTimeType)) {
            DateTime date = (DateTime)value;
            return new XElement[] {
                awr.gta(ns, ayl.gwo(this), HashInput.Compute(aym.gwq(ref date, StringDecryptor.DecryptString("", 62827)), StringDecryptor.DecryptString("", 57607)))
            };
        }

        // Every other type is passed as the raw object to awr.gta, under the element name from
        // ayl.gwo.
        return new XElement[] { awr.gta(ns, ayl.gwo(this), value) };
    }

    /// <summary>
    /// A null element returns null. Otherwise each branch reads by the name from ayl.gwo, and the
    /// first type test that matches decides the result.
    /// </summary>
    public override object Extract(XElement element) {
        if (element == null) {
            return null;
        }

        Type type = typeof(T0);

        if (ayk.gwm(type, StringType)) {
            return AttributeReader.gik(element, ayl.gwo(this));
        }
        if (ayk.gwm(type, IntType)) {
            return ayn.gws(element, ayl.gwo(this));
        }
        if (ayk.gwm(type, DoubleType)) {
            return ayo.gwu(element, ayl.gwo(this));
        }
        // A bool is not returned as a boolean. It comes back as one of two fixed strings, chosen
        // by ayp.gww.
        if (ayk.gwm(type, BoolType)) {
            if (ayp.gww(element, ayl.gwo(this))) {
                return StringDecryptor.DecryptString("", 62257);
            }
            return StringDecryptor.DecryptString("", 59412);
        }
        if (ayk.gwm(type, DateTimeType)) {
            return DateParser.goi(element, ayl.gwo(this));
        }

        // Child elements become items and then strings, which apt.gfe joins with a fixed
        // separator. Both Selects are lazy, so each child is read once, during ToArray.
        if (ayd.gvy(type)) {
            Type itemType = ayf.gwc(type);
            IEnumerable<IGpxSerializable> items = ElementsReader.gnk(element, ayl.gwo(this)).Select(child => {
                IGpxSerializable item = (IGpxSerializable)aii.fqj(itemType);
                ayq.gwy(item, child);
                return item;
            });
            string[] texts = items.Select(item => StringBuilderFinisher.elw(item)).ToArray();
            return apt.gfe(StringDecryptor.DecryptString("", 58767), texts);
        }

        // Reads the one child found by aqz.ghq and returns the item's string form. Unlike in
        // Locate, exceptions here are not caught.
        if (afy.flo(type).Contains(SerializableType)) {
            IGpxSerializable item = (IGpxSerializable)aii.fqj(type);
            ayq.gwy(item, aqz.ghq(element, ayl.gwo(this)));
            return StringBuilderFinisher.elw(item);
        }

        // A type that matches no branch yields null, the same result as a null element.
        return null;
    }

    public XmlValueConverter() {
    }
}
