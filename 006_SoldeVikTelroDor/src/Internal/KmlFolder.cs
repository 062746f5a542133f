namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A Folder is used to organize placemarks, image overlays, or other Features. 
    /// A Folder can contain multiple nested Folders for hierarchical organization.
    /// </summary>
    internal sealed class KmlFolder : ContainerNode
    {
        internal const string FolderElement = "Folder";

        public KmlFolder() : base()
        {
        }

        internal KmlFolder(KmlFeature inFeature) : base(inFeature)
        {
        }

        protected override string ElementName
        {
            get
            {
                return Resources.CMLFolder_Folder;
            }
        }
    }
}
