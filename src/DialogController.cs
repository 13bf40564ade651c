/*
 * Shows a modal dialog from a DialogData. Rebind copies the title, message and button texts. The
 * buttons are wired once in the constructor: each closes the overlay first and then reports true
 * or false to the callback.
 */
using UnityEngine.UIElements;

[UxmlElement]
public partial class DialogController : BaseVisualElement<DialogData>
{
    private readonly Label _titleLabel;
    private readonly Label _messageLabel;
    private readonly Button _confirmButton;
    private readonly Button _cancelButton;

    public DialogController() : base("Dialog/DialogBase")
    {
        _titleLabel = container.Q<Label>("Title");
        _messageLabel = container.Q<Label>("Message");
        _confirmButton = container.Q<Button>("ConfirmButton");
        _cancelButton = container.Q<Button>("CancelButton");

        // The handlers read item when clicked, so they always act on the DialogData bound last.
        _confirmButton.clicked += () =>
        {
            HUDController.Instance.overlayPaneController.SetActiveOverlay(OverlayType.None);
            item.callback?.Invoke(true);
        };

        _cancelButton.clicked += () =>
        {
            HUDController.Instance.overlayPaneController.SetActiveOverlay(OverlayType.None);
            item.callback?.Invoke(false);
        };
    }

    protected override void Rebind()
    {
        _titleLabel.text = item.title;
        _messageLabel.text = item.message;
        _confirmButton.text = item.yesText;
        _cancelButton.text = item.noText;

        // With no callback only the confirm button shows. Confirm still closes the overlay, and
        // the null-conditional call skips the missing callback.
        if (item.callback == null)
        {
            _cancelButton.style.display = DisplayStyle.None;
        }
        else
        {
            _cancelButton.style.display = DisplayStyle.Flex;
        }
    }
}
