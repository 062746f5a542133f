/*
 * Supplies a reflection Binder that picks members by exact type equality rather than by
 * conversion. Methods must match the expected return type and each parameter type position by
 * position. Properties match on their property and index types, and fields on the runtime type of
 * the given value. A binder built with generic arguments considers only generic method definitions
 * of the same arity and closes each with those arguments before comparing. One built without them
 * skips generic definitions.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace Licensing
{
    #region ExTypeModel

    internal sealed class ReflectionTypeBinder : Binder
    {
        public ReflectionTypeBinder ( Type retVal ) => this.returnType = retVal;

        /// <summary>
        /// isGeneric is false for a null or empty array, so such a binder behaves like the
        /// single-argument constructor.
        /// </summary>
        public ReflectionTypeBinder ( Type retVal, Type[] genericTypes )
        {
            this.returnType       = retVal;
            this.genericArguments = genericTypes;
            this.isGeneric        = genericTypes != null && genericTypes.Length > 0;
        }

        private readonly Type returnType;

        private readonly Type[] genericArguments;

        private readonly bool isGeneric;

        #region Overridden

        /// <summary>
        /// Compares with value.GetType(), so value must be non-null. A field whose type is only a
        /// base class or interface of the value's type is not chosen, and null means no field
        /// matched.
        /// </summary>
        public override FieldInfo BindToField ( BindingFlags bindingAttr, FieldInfo[ ] match, object value, CultureInfo culture )
        {
            foreach ( var f in match )
            {
                // We need to match the return types
                if ( f.FieldType.Equals ( value.GetType ( ) ) )
                    return f;
            }

            return null;
        }

        /// <summary>
        /// Unlike SelectMethod, this does not check the return type.
        /// It matches on the runtime types of args, so every entry must be non-null.
        /// </summary>
        public override MethodBase BindToMethod ( BindingFlags bindingAttr, MethodBase[ ] match,
            ref object[ ] args, ParameterModifier[ ] modifiers, CultureInfo culture, string[ ] names, out object state )
        {
            state = null;

            foreach ( var f in match )
            {
                if ( this.isGeneric && !f.IsGenericMethodDefinition ) continue;
                if ( !this.isGeneric && f.IsGenericMethodDefinition ) continue;

                var candidate = f;
                if ( this.isGeneric )
                {
                    if ( f.GetGenericArguments ( ).Length != this.genericArguments.Length ) continue;
                    candidate = ( (MethodInfo) f ).MakeGenericMethod ( this.genericArguments );
                }

                var p = candidate.GetParameters ( );
                if ( !this.Type_Match ( p, args ) )
                    continue;

                return candidate;
            }

            return null;
        }

        /// <summary>
        /// The culture argument is not passed on. Only InvalidCastException becomes null, while
        /// FormatException or OverflowException from Convert.ChangeType still propagate.
        /// </summary>
        public override object ChangeType ( object value, Type type, CultureInfo culture )
        {
            try
            {
                return Convert.ChangeType ( value, type );
            }
            catch ( InvalidCastException )
            {
                return null;
            }
        }

        /// <summary>
        /// There is nothing to undo, because BindToMethod never reorders args and always returns a
        /// null state.
        /// </summary>
        public override void ReorderArgumentArray ( ref object[ ] args, object state )
        { }

        public override MethodBase SelectMethod ( BindingFlags bindingAttr, MethodBase[ ] match, Type[ ] types, ParameterModifier[ ] modifiers )
        {
            foreach ( var f in match )
            {
                if ( this.isGeneric && !f.IsGenericMethodDefinition ) continue;

                if ( this.isGeneric && f.GetGenericArguments ( ).Length != this.genericArguments.Length ) continue;
                if ( !this.isGeneric && f.IsGenericMethodDefinition ) continue;

                var candidate = f;
                var method = candidate as MethodInfo;
                if ( method != null )
                {
                    // Example: a binder for return type int with generic argument string meets T
                    // M<T>(T). Closing it gives string M<string>(string), whose return type
                    // differs from int, so the method is skipped.
                    if ( this.isGeneric )
                        candidate = method = method.MakeGenericMethod ( this.genericArguments );

                    // We need to match the return type as well as the parameters
                    if ( !method.ReturnType.Equals ( this.returnType ) )
                        continue;
                }

                // Constructors are not MethodInfo, so they skip the return-type check and are
                // matched on parameters alone.
                if ( !ReflectionTypeBinder.Type_Match ( candidate.GetParameters ( ), types ) )
                    continue;

                return candidate;
            }

            return null;
        }

        /// <summary>
        /// Uses the returnType passed by the caller, not the one given to the constructor.
        /// </summary>
        public override PropertyInfo SelectProperty ( BindingFlags bindingAttr, PropertyInfo[ ] match, Type returnType, Type[ ] indexes, ParameterModifier[ ] modifiers )
        {
            foreach ( var p in match )
            {
                // We need to match the return type as well as the parameters
                if ( !p.PropertyType.Equals ( returnType ) )
                    continue;

                var param = p.GetIndexParameters ( );
                if ( !ReflectionTypeBinder.Type_Match ( param, indexes ) )
                    continue;

                return p;
            }

            return null;
        }

        #endregion

        private bool Type_Match ( ParameterInfo[ ] p, object[ ] args )
        {
            // Ensure that the argument array length == number of params
            if ( p.Length != args.Length )
                return false;

            // Check that all the argument types match the argument types of the parameters
            for ( var i = 0 ; i < p.Length ; i++ )
                if ( !p[ i ].ParameterType.Equals ( args[ i ].GetType ( ) ) )
                    return false;

            return true;
        }

        private static bool Type_Match ( ParameterInfo[ ] p, Type[ ] types )
        {
            // Ensure that the argument array length == number of params
            if ( p.Length != types.Length )
                return false;

            // Check that all the argument types match the argument types of the parameters
            for ( var i = 0 ; i < p.Length ; i++ )
                if ( !p[ i ].ParameterType.Equals ( types[ i ] ) )
                    return false;

            return true;
        }
    }

    #endregion
}
