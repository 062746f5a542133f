namespace SoldeVik.TelroDor.UI.Common.Dialogs;

/// <summary>Represents settings for a confirmation dialog.</summary>
public class ConfirmationDialogSettings
{
    private string caption;
    private string question;
    private string yesButton = XtmfResNames.XTBTNCTRL_YESNO_DIALOG_AffirmativeButtonText;
    private string noButton = XtmfResNames.XTBTNCTRL_YESNO_DIALOG_NegativeButtonText;
    private bool continueOnYesButtonClick = true;

    /// <summary>Settings dialog caption.</summary>
    public string Caption
    {
        get => caption;
        set => caption = value;
    }

    /// <summary>Settings dialog question.</summary>
    public string Question
    {
        get => question;
        set => question = value;
    }

    /// <summary>Settings dialog "YES" button caption</summary>
    public string AffirmativeButtonText
    {
        get => yesButton;
        set => yesButton = value;
    }

    /// <summary>Settings dialog "NO" button caption</summary>
    public string NegativeButtonText
    {
        get => noButton;
        set => noButton = value;
    }

    /// <summary>Gets or sets value which indicates whether to user workflow can be continued when "YES" button is clicked.</summary>
    public bool ContinueOnAffirmativeButtonClick
    {
        get => continueOnYesButtonClick;
        set => continueOnYesButtonClick = value;
    }
}
