namespace SoldeVik.TelroDor.Internal
{
    internal interface IRenderer
    {
        string Render(TreeNode node);
    }
}
