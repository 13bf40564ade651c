// The host's part: the game's scene, made in code, as Unity's player would load it.
using DefaultNamespace;
using DefaultNamespace.Advisors;
using DefaultNamespace.Cards;
using DefaultNamespace.Opposition;
using DefaultNamespace.Sound;
using UnityEngine;
using UnityEngine.UIElements;

public static class Scene
{
    /// <summary>
    /// Creates the scene's objects in order (HUDController reads ResourcesController and
    /// GameStateController in Awake), loads it, and runs until idle.
    /// </summary>
    public static void Load()
    {
        Runtime.LoadScene(() =>
        {
            Add<GameStateController>();
            Add<ResourcesController>();
            Add<EffectManager>();
            Add<Deck>().allCards = Resources.LoadAll<CardData>("Data/Cards");
            Add<OppositionQueue>();
            Add<AdvisorRoster>().allAdvisors = Resources.LoadAll<AdvisorData>("Data/Advisors");
            Add<TurnExecutor>();
            FillSoundBanks(Add<SfxManager>());
            FillSoundBanks(Add<BgmController>());

            var hud = new GameObject("HUD");
            var hudDoc = hud.AddComponent<UIDocument>();
            hudDoc.visualTreeAsset = Resources.Load<VisualTreeAsset>("UI/HUD");
            var hudController = hud.AddComponent<HUDController>();
            hudController.hudDoc = hudDoc;
            hudController.tutorialText = Resources.Load<TextAsset>("Tutorial");
        });
        Runtime.RunUntilIdle();
    }

    private static T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

    /// <summary>Each SoundBank field gets one silent placeholder clip named after the field.</summary>
    private static void FillSoundBanks(MonoBehaviour owner)
    {
        foreach (var field in owner.GetType().GetFields())
        {
            if (field.FieldType != typeof(SoundBank)) continue;
            var clip = AudioClip.Create(field.Name, 44100 * 60, 2, 44100, false);
            field.SetValue(owner, new SoundBank { Clips = new[] { clip } });
        }
    }
}
