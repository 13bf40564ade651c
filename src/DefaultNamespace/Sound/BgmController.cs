using System.Collections;
using UnityEngine;

namespace DefaultNamespace.Sound
{
    /// <summary>
    /// Persistent music player that keeps playing random tracks from the bank for the current
    /// intensity.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class BgmController : MonoBehaviour
    {
        public static BgmController Instance { get; private set; }

        private AudioSource audioSource;
        
        public SoundBank Intensity1Bank;
        public SoundBank Intensity2Bank;
        public SoundBank Intensity3Bank;
        public SoundBank Intensity4Bank;
        public SoundBank Intensity5Bank;

        /// <summary>
        /// Starting at Stop keeps the equality check in SetBank from skipping the first
        /// SetBank(Intensity1) in Start.
        /// </summary>
        private SoundIntensity _currentBank = SoundIntensity.Stop;

        private Coroutine _fade;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                audioSource = GetComponent<AudioSource>();
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void Start()
        {
            SetBank(SoundIntensity.Intensity1);
        }

        /// <summary>
        /// When a track ends, another random track from the same bank follows. Stop leaves silence.
        /// </summary>
        void Update()
        {
            if (!audioSource.isPlaying)
            {
                if (_currentBank != SoundIntensity.Stop)
                {
                    PlayTrackFromCurrentBank();
                }
            }
        }

        SoundBank GetBank(SoundIntensity intensity)
        {
            return intensity switch
            {
                SoundIntensity.Stop => null,
                SoundIntensity.Intensity1 => Intensity1Bank,
                SoundIntensity.Intensity2 => Intensity2Bank,
                SoundIntensity.Intensity3 => Intensity3Bank,
                SoundIntensity.Intensity4 => Intensity4Bank,
                SoundIntensity.Intensity5 => Intensity5Bank,
                _ => null
            };
        }

        /// <summary>
        /// _currentBank changes before the fade starts, so Update and later calls see the new bank
        /// at once. A fade still running is stopped, so only the newest fade sets the volume.
        /// </summary>
        public void SetBank(SoundIntensity intensity)
        {
            if (_currentBank == intensity) return;
            _currentBank = intensity;
            if (_fade != null) StopCoroutine(_fade);
            _fade = StartCoroutine(FadeToNewBank(intensity));
        }

        /// <summary>
        /// Volume changes by deltaTime each frame, so fading out takes about one second and fading
        /// in about another; with nothing playing, the new track starts at once. Stop ends in
        /// silence.
        /// </summary>
        IEnumerator FadeToNewBank(SoundIntensity newIntensity)
        {
            while (audioSource.isPlaying && audioSource.volume > 0)
            {
                audioSource.volume -= Time.deltaTime;
                yield return null;
            }
            
            audioSource.Stop();

            if (newIntensity == SoundIntensity.Stop)
            {
                yield break;
            }
                
            audioSource.clip = GetBank(newIntensity).GetRandom();
            Debug.Log("Playing " + audioSource.clip.name);
            audioSource.Play();
                
            while (audioSource.volume < 1)
            {
                audioSource.volume += Time.deltaTime;
                yield return null;
            }
        }

        /// <summary>
        /// Starts a random clip at the current volume, with no fade.
        /// </summary>
        void PlayTrackFromCurrentBank()
        {
            if (_currentBank == SoundIntensity.Stop)
            {
                return;
            }

            audioSource.clip = GetBank(_currentBank).GetRandom();
            audioSource.Play();
        }
    }
}
