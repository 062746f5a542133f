/*
 * Abstract GPX feature that carries name, description, summary, caption, priority and type values,
 * and converts them two ways: to and from a flat object array (Data), and to and from an XElement
 * (ToXml/FromXml). Both XML methods call the base class first and then handle these values.
 * Priority is stored under the element name held in Constants.ValueAttributeName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal abstract class GalleryItem2 : GpxFeatureBase
{

 public GalleryItem2(GpxContext context) : base(context)
 {
 }
 
 
#region Properties
 private int? _priority;

 private int _index;
 
 
 public int? Priority
 {
  get => _priority;
  set => _priority = value;
 }

 public int Index
 {
  get => _index;
  set => _index = value;
 }

 /// <summary>Defines the arguments that describe this item</summary>
 public override object[] Data
 {
  get
  {
   // Fixed slots are 0 name, 1 description, 2 summary, 3 caption, 4 priority, 5 type; the setter
   // reads the same positions.
   List<object> args = new();

   args.Add(Name);

   args.Add(Description);
   
   args.Add(Summary);

   args.Add(Caption);

   args.Add(Priority);

   args.Add(Type);

   IList<Link2> links = Elements;
   // Link strings follow the six fixed slots, so two links give an eight-element array; a null
   // link gives a null entry.
   if (links != null && links.Count > 0)
   {
    args.AddRange(links.Select(link => link == null ? null : link.ToString()));
   }
   
   return args.ToArray();
  }
  set
  {
   
   // The first three slots are read only when the array is at least as long as Columns.
   if (value.Length >= Columns.Length)
   {
    // A null slot leaves the current value unchanged instead of clearing it.
    if (value[0] is not null)
    {
     Name = value[0].ToString();
    }

    if (value[1] is not null)
    {
     Description = value[1].ToString();
    }

    if (value[2] is not null)
    {
     Summary = value[2].ToString();
    }
   }

   if (value.Length < AttributesLength)
   {
    return;
   }
   
   if (value[3] is not null)
   {
    Caption = value[3].ToString();
   }

   // A value that Convert.ToInt32 rejects, such as "abc", is ignored and Priority keeps its
   // previous value.
   try
   {
    
    if (value[4] is not null)
    {
     Priority = Convert.ToInt32(value[4]);
    }
    
   }
   catch
   {
   }

   if (value[5] is not null)
   {
    Type = value[5].ToString();
   }
   
  }

 }

#endregion

 public override XElement ToXml(XNamespace xNamespace = null)
 {
  XElement element = base.ToXml(xNamespace);

  // Null or empty strings add no child element.
  if (string.IsNullOrEmpty(Name) == false)
  {
   element.Add(new XElement(xNamespace + GpxFeatureNames.Name, Name));
  }

  if (string.IsNullOrEmpty(Summary) == false)
  {
   element.Add(new XElement(xNamespace + GpxFeatureNames.StyleName, Summary));
  }

  if (string.IsNullOrEmpty(Description) == false)
  {
   element.Add(new XElement(xNamespace + GpxFeatureNames.Description, Description));
  }

  if (string.IsNullOrEmpty(Caption) == false)
  {
   element.Add(new XElement(xNamespace + GpxFeatureNames.IconName, Caption));
  }


  WriteChildElements(element, xNamespace);
  Nullable<int> temp = this.Priority;
  if (temp.HasValue)
  {
   element.Add(new XElement(xNamespace + Constants.ValueAttributeName, temp.Value));
  }
  if (string.IsNullOrEmpty(this.Type) == false)
  {
   element.Add(new XElement(xNamespace + GpxFeatureNames.Type, this.Type));
  }
  
  this.ReadValues(element);

  return element;
 }

 public override void FromXml(XElement mXmlElement)
 {
  if (mXmlElement == null)
  {
      return;
  }

  // Leaves the object unchanged when the element has no value for ElementTag.
  if (!mXmlElement.HasElementValue(this.ElementTag))
  {
   return;
  }
  base.FromXml(mXmlElement);
  this.Name = mXmlElement.GetStringValue(GpxFeatureNames.Name);
  this.Summary = mXmlElement.GetStringValue(GpxFeatureNames.StyleName);
  this.Description = mXmlElement.GetStringValue(GpxFeatureNames.Description);
  this.Caption = mXmlElement.GetStringValue(GpxFeatureNames.IconName);
  
  ReadLinkElements(mXmlElement);
  this.Priority = mXmlElement.GetNullableInt(Constants.ValueAttributeName);
  this.Type = mXmlElement.GetStringValue(GpxFeatureNames.Type);
  this.ReadAttributes(mXmlElement);
 }

 public static class Constants
 {
  /// <summary>
  /// Priority is written and read under this element name.
  /// </summary>
  public static readonly string ValueAttributeName = "DrawOrder";
 }

}
