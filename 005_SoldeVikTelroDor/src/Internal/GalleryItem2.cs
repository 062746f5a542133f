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
   List<object> args = new();

   args.Add(Name);

   args.Add(Description);
   
   args.Add(Url);

   args.Add(Aliases);

   args.Add(Priority);

   args.Add(ItemType);

   IList<Link2> links = Links;
   if (links != null && links.Count > 0)
   {
    args.AddRange(links.Select(link => link == null ? null : link.ToString()));
   }
   
   return args.ToArray();
  }
  set
  {
   
   if (value.Length >= BaseDataFields.Length)
   {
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
     Url = value[2].ToString();
    }
   }

   if (value.Length < DataFieldCount)
   {
    return;
   }
   
   if (value[3] is not null)
   {
    Aliases = value[3].ToString();
   }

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
    ItemType = value[5].ToString();
   }
   
  }

 }

#endregion

 public override XElement ToXml(XNamespace xNamespace = null)
 {
  XElement element = base.ToXml(xNamespace);

  if (string.IsNullOrEmpty(Name) == false)
  {
   element.Add(new XElement(xNamespace + GpxFeatureNames.Name, Name));
  }

  if (string.IsNullOrEmpty(Url) == false)
  {
   element.Add(new XElement(xNamespace + GpxFeatureNames.StyleName, Url));
  }

  if (string.IsNullOrEmpty(Description) == false)
  {
   element.Add(new XElement(xNamespace + GpxFeatureNames.Description, Description));
  }

  if (string.IsNullOrEmpty(Aliases) == false)
  {
   element.Add(new XElement(xNamespace + GpxFeatureNames.IconName, Aliases));
  }


  AddUserTagsToXML(element, xNamespace);
  Nullable<int> temp = this.Priority;
  if (temp.HasValue)
  {
   element.Add(new XElement(xNamespace + Constants.ValueAttributeName, temp.Value));
  }
  if (string.IsNullOrEmpty(this.ItemType) == false)
  {
   element.Add(new XElement(xNamespace + GpxFeatureNames.Type, this.ItemType));
  }
  
  this.AddNodes(element);

  return element;
 }

 public override void FromXml(XElement mXmlElement)
 {
  if (mXmlElement == null)
  {
      return;
  }

  if (!mXmlElement.IsMatchForType(this.ExpectedXMLNodeName))
  {
   return;
  }
  this.ReadNodes(mXmlElement);
  this.Name = mXmlElement.ValueFromChildOrDefault<String>(GpxFeatureNames.Name);
  this.Url = mXmlElement.ValueFromChildOrDefault<String>(GpxFeatureNames.StyleName);
  this.Description = mXmlElement.ValueFromChildOrDefault<String>(GpxFeatureNames.Description);
  this.Aliases = mXmlElement.ValueFromChildOrDefault<String>(GpxFeatureNames.IconName);
  
  ReadUserTags(mXmlElement);
  this.Priority = mXmlElement.ValueFromChildOrDefault<Nullable<int>>(Constants.ValueAttributeName);
  this.ItemType = mXmlElement.ValueFromChildOrDefault<String>(GpxFeatureNames.Type);
  this.ReadChildNodes(mXmlElement);
 }

 public static class Constants
 {
  public static readonly string ValueAttributeName = "DrawOrder";
 }

}
