/*
 * Event argument classes that carry a displayable component to handlers, with ToolEventArgs
 * narrowing it to a tool definition and ToolParametersEventArgs adding that tool's parameter
 * collection; Message and CustomParameters stay settable after construction while the other
 * properties are fixed.
 */
using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class ComponentEventArgs : EventArgs
    {
        public ComponentEventArgs(IDisplayable component)
        {
            Component = component;
        }

        public IDisplayable Component
        {
            get;
            private set;
        }

        public string Message
        {
            get;
            set;
        }

        public IReadOnlyDictionary<string, object> CustomParameters
        {
            get;
            set;
        }
    }

    public class ToolEventArgs : ComponentEventArgs
    {
        public ToolEventArgs(IToolDefinition tool)
            : base(tool)
        { }

        public IToolDefinition Tool
        {
            // The cast cannot fail, because Component is set only by the base constructor, which
            // here always receives an IToolDefinition; a null tool simply yields null.
            get { return (IToolDefinition)Component; }
        }
    }

    public class ToolParametersEventArgs : ToolEventArgs
    {
        public ToolParametersEventArgs(IToolDefinition tool, IParameterCollection parameters)
            : base(tool)
        {
            Parameters = parameters;
        }

        public IParameterCollection Parameters
        {
            get;
            private set;
        }
    }
}
