/*
 * Base for the wrapped types: it keeps no name of its own and forwards Text, the qualified name
 * and AssemblyRef to the element. Setting AssemblyRef therefore changes the element's. IsPlain
 * returns that element here, and Text cannot be set.
 */
using System;
using System.Reflection.Emit;
using System.Resources;
using Licensing;

namespace Licensing
{
	internal abstract class ElementTypeReference : TypeReference
	{
		internal ElementTypeReference(TypeReference element) : base(string.Empty)
		{
			this.element = element;
		}

		public new TypeReference IsPlain
		{
			get
			{
				return this.element;
			}
		}

		public override string Text
		{
			get
			{
				return this.element.Text;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		public override string IsNested
		{
			get
			{
				return this.element.IsNested;
			}
		}

		public override TypeNameHolder AssemblyRef
		{
			get
			{
				return this.element.AssemblyRef;
			}
			set
			{
				this.element.AssemblyRef = value;
			}
		}

		private TypeReference element;
	}
}
