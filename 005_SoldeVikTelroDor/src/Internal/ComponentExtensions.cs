/*
 * Maps a displayable component to the catalog tool registered for its runtime type.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal static class ComponentExtensions
    {
        public static T1 ResolveComponent<T1>(this IDisplayable component) where T1 : class, ToolCatalog.ITool
        {
            // A null component is rejected here, before GetType would fail.
            if(component==null) 
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("１ｳᕃㅅｒ翧횩駫\uf2db鷭鏯㵱⍳㭵㭷゙ᙻᣝ??ㅟ㝡竣媥餧\ue4c9鷫頭稯j∱㽳㭵㭷゙ᙻᣝ??ㅟ㱡皣慧駩\uf2cb鷫雭秱α㱳畵㭷゙ᙻᣝ??㭟㭡゛", 59111));
            // The lookup keys on the concrete runtime type, not on T1.
            return ToolCatalog.ToolRegistry.GetToolByType<T1>(component.GetType());
        }
    }
}
