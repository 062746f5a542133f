/*
 * Exposes the product's web addresses as properties recomputed on every read, never cached. Each
 * property passes the same site address from SelfInstanceHolder358.GetSiteAddress to its own
 * builder method. Every property except ChangelogUrl then appends the segment from
 * SelfInstanceHolder361.GetCultureSegment, so those addresses follow the culture segment in force
 * at each read.
 */
namespace SoldeVik.TelroDor;

internal static class TelroDorUrls
{
    /// <summary>
    /// The changelog address is the builder's result alone, with no culture segment appended.
    /// </summary>
    public static string ChangelogUrl => TelroDor.Internal.SelfInstanceHolder359.GetChangelogUrl(TelroDor.Internal.SelfInstanceHolder358.GetSiteAddress());

    /// <summary>
    /// Plain concatenation: any separator between the builder's result and the culture segment must
    /// come from one of the two calls.
    /// </summary>
    public static string DocumentationUrl => string.Concat(TelroDor.Internal.SelfInstanceHolder360.GetDocumentationUrl(TelroDor.Internal.SelfInstanceHolder358.GetSiteAddress()),
                                                           TelroDor.Internal.SelfInstanceHolder361.GetCultureSegment());

    public static string HelpUrl => string.Concat(TelroDor.Internal.SelfInstanceHolder362.GetHelpUrl(TelroDor.Internal.SelfInstanceHolder358.GetSiteAddress()),
                                                  TelroDor.Internal.SelfInstanceHolder361.GetCultureSegment());

    public static string WebsiteUrl => string.Concat(TelroDor.Internal.SelfInstanceHolder363.GetWebsiteUrl(TelroDor.Internal.SelfInstanceHolder358.GetSiteAddress()),
                                                     TelroDor.Internal.SelfInstanceHolder361.GetCultureSegment());

    public static string MyXToolsUrl => string.Concat(TelroDor.Internal.SelfInstanceHolder364.GetMyXToolsUrl(TelroDor.Internal.SelfInstanceHolder358.GetSiteAddress()),
                                                      TelroDor.Internal.SelfInstanceHolder361.GetCultureSegment());

    public static string SupportUrl => string.Concat(TelroDor.Internal.SelfInstanceHolder365.GetSupportUrl(TelroDor.Internal.SelfInstanceHolder358.GetSiteAddress()),
                                                     TelroDor.Internal.SelfInstanceHolder361.GetCultureSegment());

    public static string FeedbackUrl => string.Concat(TelroDor.Internal.SelfInstanceHolder366.GetFeedbackUrl(TelroDor.Internal.SelfInstanceHolder358.GetSiteAddress()),
                                                      TelroDor.Internal.SelfInstanceHolder361.GetCultureSegment());
}
