/*
 * Models type names as a small class hierarchy and turns them into runtime types. TypeReference
 * holds a plain name plus a TypeNameHolder for the assembly. ArrayType, PointerType and ByRefType
 * wrap an element reference and append "[,]", "*" or "&" to its Text, and IsNested adds ", " and
 * the assembly name. TypeResolver tries that assembly-qualified string with Type.GetType, then
 * falls back to the bare Text, and throws when neither loads. Its static constructor hooks
 * AssemblyResolve before the first lookup, so a name qualified with the assembly holding
 * DynamicMethodBuilder resolves to that assembly.
 */
using System;
using System.Text;
using Licensing;

namespace Licensing
{
	internal class TypeReference : TextContainer
	{
		public TypeReference(string text) : base(text)
		{
		}

		/// <summary>
		/// Subclasses override this: arrays report Pair, pointers Reference and by-ref types Value,
		/// and IsPair and the other flags test these values.
		/// </summary>
		public virtual OperandKind Category
		{
			get
			{
				return OperandKind.Named;
			}
		}

		public bool IsPlain
		{
			get
			{
				return this.Category == OperandKind.Named;
			}
		}

		public bool IsPair
		{
			get
			{
				return this.Category == OperandKind.Pair;
			}
		}

		public bool IsLocal
		{
			get
			{
				return this.Category == OperandKind.Local;
			}
		}

		public virtual TypeNameHolder AssemblyRef
		{
			get
			{
				return this.assemblyRef;
			}
			set
			{
				this.assemblyRef = value;
			}
		}

		/// <summary>
		/// Built on first read and cached, so AssemblyRef must be set before then. Later changes to
		/// AssemblyRef or Text leave the cached string as it was.
		/// </summary>
		public virtual string IsNested
		{
			get
			{
				if (this.qualifiedName == null)
				{
					this.qualifiedName = base.Text + ", " + this.AssemblyRef.Name;
				}
				return this.qualifiedName;
			}
		}

		private TypeNameHolder assemblyRef;

		private string qualifiedName;

		public int Depth;
	}

	internal sealed class TypeNameHolder
	{
		public TypeNameHolder(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		private string name;
	}

	internal sealed class ArrayType : ElementTypeReference
	{
		public int Rank
		{
			get
			{
				return this.rank;
			}
		}

		public ArrayType(TypeReference elementType, int rank) : base(elementType)
		{
			this.rank = rank;
		}

		public override OperandKind Category
		{
			get
			{
				return OperandKind.Pair;
			}
		}

		public override string Text
		{
			get
			{
				// base.Text is the element's Text, so arrays of arrays nest: an element whose Text
				// is "T[]", wrapped with rank 2, gives "T[][,]".
				return base.Text + this.BuildSuffix();
			}
		}

		public override string IsNested
		{
			get
			{
				return base.Text + this.BuildSuffix() + ", " + this.AssemblyRef.Name;
			}
		}

		/// <summary>
		/// Writes rank minus one commas between brackets: rank 1 gives "[]" and rank 3 gives
		/// "[,,]". Rank 0 also gives "[]".
		/// </summary>
		private string BuildSuffix()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("[");
			for (int i = 0; i < this.rank; i++)
			{
				if (i < this.rank - 1)
				{
					stringBuilder.Append(",");
				}
			}
			stringBuilder.Append("]");
			return stringBuilder.ToString();
		}

		private int rank;
	}

	internal sealed class TypeWriterState
	{
		public ClauseFlag Owner;

		public int Offset;

		public int Length;

		public int Depth;

		public int Index;

		public TypeReference Parent;

		public int Marker;
	}

	internal sealed class PointerType : ElementTypeReference
	{
		public PointerType(TypeReference elementType) : base(elementType)
		{
		}

		public override OperandKind Category
		{
			get
			{
				return OperandKind.Reference;
			}
		}

		public override string Text
		{
			get
			{
				return base.Text + "*";
			}
		}

		public override string IsNested
		{
			get
			{
				return base.Text + "*, " + this.AssemblyRef.Name;
			}
		}
	}

	internal sealed class ByRefType : ElementTypeReference
	{
		public ByRefType(TypeReference elementType) : base(elementType)
		{
		}

		public override OperandKind Category
		{
			get
			{
				return OperandKind.Value;
			}
		}

		public override string Text
		{
			get
			{
				return base.Text + "&";
			}
		}

		public override string IsNested
		{
			get
			{
				return base.Text + "&, " + this.AssemblyRef.Name;
			}
		}
	}

	internal sealed class TypeResolver
	{
		static TypeResolver()
		{
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(TypeResolver.OnAssemblyResolve);
		}

		internal static System.Type ResolveType(TypeReference reference)
		{
			object obj = System.Type.GetType(reference.IsNested);
			if (obj == null)
			{
				obj = System.Type.GetType(reference.Text);
			}
			// When the "<Module>" type is not found, the method returns null instead of throwing.
			if (obj == null && reference.Text != "<Module>")
			{
				throw new InvalidOperationException(string.Format("No Type: {0}", reference.IsNested));
			}
			return (System.Type)obj;
		}

		/// <summary>
		/// Keeps input order, and an empty array gives an empty result. The first name that cannot
		/// be resolved throws, so no partial array is returned.
		/// </summary>
		internal static System.Type[] ResolveTypes(TypeReference[] references)
		{
			System.Type[] array = new System.Type[references.Length];
			for (int i = 0; i < references.Length; i++)
			{
				array[i] = TypeResolver.ResolveType(references[i]);
			}
			return array;
		}

		private static System.Reflection.Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			System.Reflection.Assembly assembly = typeof(DynamicMethodBuilder).Assembly;
			if (args.Name == assembly.FullName)
			{
				return assembly;
			}
			return null;
		}
	}
}
