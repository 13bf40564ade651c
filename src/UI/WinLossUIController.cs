/*
 * End-of-game overlay built on BaseVisualElement with the path GameOver/WinLossOverlay. One button
 * quits the application and another starts a new game by setting the state to GameStart. Setup
 * shows either the win panel or the loss panel, along with the final funds.
 */
using UnityEngine.UIElements;

namespace UI
{
    [UxmlElement]
    public partial class WinLossUIController : BaseVisualElement
    {
        public WinLossUIController() : base("GameOver/WinLossOverlay")
        {
            container.Q<Button>("ExitGame").clicked += () =>
            {
                // Application.Quit is ignored when running inside the Unity Editor.
                UnityEngine.Application.Quit();
            };
            
            // Restarting goes through GameStateController, whose game-start event is what the
            // resource, deck, roster and queue managers use to reset.
            container.Q<Button>("PlayAgain").clicked += () =>
            {
                DefaultNamespace.GameStateController.Instance.SetState(DefaultNamespace.GameState.GameStart);
            };
        }

        public void Setup(bool win)
        {
            container.Q("Success").style.display = win ? DisplayStyle.Flex : DisplayStyle.None;
            container.Q("Failure").style.display = win ? DisplayStyle.None : DisplayStyle.Flex;
            // Funds are shown as millions: a value of 12.5 is shown as $12.5m.
            container.Q<Label>("FinalFunds").text = $"${DefaultNamespace.ResourcesController.Instance.funds}m";
        }
    }
}
