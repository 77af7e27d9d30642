using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Start {
    public static partial class GameSetup {
        /// <summary>Piece size, as the piece prefab's layout element gives it.</summary>
        public const float PieceWidth = 90f, PieceHeight = 120f;

        /// <summary>
        /// The data assets Overlord loads by name, and the prefabs they hand out, each with the
        /// components its users look for. Art is blank.
        /// </summary>
        static void RegisterAssets() {
            var prefabs = ScriptableObject.CreateInstance<PrefabData>();
            prefabs.SFSConnectorPrefab = Prefab("SFSConnector", typeof(AdvancedConnector), typeof(SFSEventManager));
            prefabs.EventSystem = Prefab("EventSystem", typeof(EventSystem), typeof(CustomStandaloneInputModule));
            prefabs.LoadingScreenPrefab = Prefab("LoadingScreen", typeof(Canvas), typeof(LoadingScreenUI));
            prefabs.LockScreenPrefab = Prefab("LockScreen", typeof(Canvas), typeof(LockScreenUI));
            prefabs.RewardCurrencySplahPrefab = RewardSplash();
            prefabs.PiecePrefab = Piece();
            prefabs.StackedPiecesPile = Prefab("StackedPiecesPile", typeof(Image), typeof(StackedPieces));
            prefabs.ItemImagePrefab = Prefab("ItemImage", typeof(Image));
            prefabs.CreditItemViewPrefab = Prefab("CreditItemView", typeof(Button), typeof(CreditItemView));
            prefabs.TutorialSubscreen = TutorialSubscreen();
            prefabs.TutorialText_Welcome = TutorialText("TutorialText_Welcome");
            prefabs.TutorialText_Combinations = TutorialText("TutorialText_Combinations");
            prefabs.TutorialText_Melds = TutorialText("TutorialText_Melds");
            prefabs.TutorialText_Breaks = TutorialText("TutorialText_Breaks");
            prefabs.TutorialText_Exchanges = TutorialText("TutorialText_Exchanges");
            prefabs.TutorialText_Points = TutorialText("TutorialText_Points");
            prefabs.TutorialText_Steals = TutorialText("TutorialText_Steals");
            prefabs.TutorialText_Closing = TutorialText("TutorialText_Closing");
            EngineHost.RegisterAsset(PrefabData.ASSET_NAME, prefabs);

            var sprites = ScriptableObject.CreateInstance<SpriteData>();
            // Every public field of type Sprite gets a 1x1 blank named after the field. Fields of
            // any other type, such as Sprite[], stay null.
            foreach (var f in typeof(SpriteData).GetFields()) {
                if (f.FieldType == typeof(Sprite)) {
                    f.SetValue(sprites, Blank(f.Name));
                }
            }
            EngineHost.RegisterAsset(SpriteData.ASSET_NAME, sprites);

            var audio = ScriptableObject.CreateInstance<AudioData>();
            // Keys come from the new instance's defaults, so renaming a default key keeps it
            // matched. SCREEN_IN and SCREEN_OUT appear once, because all the screen fields share
            // them.
            foreach (var key in new[] { audio.Soundtrack_SoundKey, audio.Tap_SoundKey, audio.BonusStartSoundKey, audio.BonusEndSoundKey,
                                        audio.BuyItemStartSoundKey, audio.BuyItemEndSoundKey, audio.LevelUp_SoundKey,
                                        audio.MatchWon_SoundKey, "SCREEN_IN", "SCREEN_OUT" }) {
                // A one-second mono clip: 44100 samples at 44100 Hz.
                audio.AudioClips.Add(new AudioClipData { SoundKey = key, AudioClip = AudioClip.Create(key, 44100, 1, 44100, false) });
            }
            EngineHost.RegisterAsset(AudioData.ASSET_NAME, audio);

            // A debug build: the log buffer goes to a file in the data folder on pause and quit.
            var overlordData = ScriptableObject.CreateInstance<OverlordData>();
            overlordData.WRITE_LOG = true;
            EngineHost.RegisterAsset(OverlordData.ASSET_NAME, overlordData);
        }

        static GameObject Prefab(string name, params System.Type[] components) {
            // Components are added in the order given.
            var go = EngineHost.Prefab(name);
            foreach (var t in components) {
                go.AddComponent(t);
            }
            return go;
        }

        static Sprite Blank(string name) {
            var s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            s.name = name;
            return s;
        }

        static GameObject Piece() {
            var go = Prefab("Piece", typeof(Image), typeof(LayoutElement), typeof(PieceScript));
            var layout = go.GetComponent<LayoutElement>();
            // Both the preferred size and sizeDelta are set, so the piece is 90x120 whether or not
            // a layout group sizes it.
            layout.preferredWidth = PieceWidth;
            layout.preferredHeight = PieceHeight;
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(PieceWidth, PieceHeight);
            return go;
        }

        /// <summary>The reward splash: RewardAnimator needs its Canvas and a "Container" child.</summary>
        static GameObject RewardSplash() {
            var go = Prefab("RewardCurrencySplash", typeof(Canvas));
            var container = Node("Container", go.transform);
            // Added only after the Canvas and the Container child exist, since RewardAnimator
            // needs both.
            var animator = go.AddComponent<RewardAnimator>();
            // The names given to Put must match RewardAnimator's field names.
            Put(animator, "Background", Part<Image>(container.transform, "Background").rectTransform);
            Put(animator, "MainObject", Part<Image>(container.transform, "MainObject").rectTransform);
            Put(animator, "RotateObject", Part<Image>(container.transform, "RotateObject").rectTransform);
            var textContainer = Part<Image>(container.transform, "TextObjectContainer");
            Put(animator, "TextObjectContainer", textContainer.rectTransform);
            Put(animator, "TextObject", Part<TextMeshProUGUI>(textContainer.transform, "TextObject"));
            Put(animator, "CSymbol", go.GetComponent<CurrencySymbol>());
            return go;
        }

        static GameObject TutorialSubscreen() {
            var go = Prefab("TutorialSubscreen", typeof(TutorialSubscreenView));
            // SubscreenTitleDisplay is read right after the view is added, so it must already be
            // filled then.
            go.GetComponent<TutorialSubscreenView>().SubscreenTitleDisplay.gameObject.AddComponent<I2.Loc.Localize>();
            return go;
        }

        static GameObject TutorialText(string name) {
            var go = Prefab(name, typeof(TutorialTextIstructions));
            // Every tutorial text prefab gets a child named "Text".
            Part<TextMeshProUGUI>(go.transform, "Text");
            return go;
        }
    }
}
