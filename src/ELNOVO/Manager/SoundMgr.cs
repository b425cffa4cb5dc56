using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ELNOVO.Manager
{
    /// <summary>
    /// Sound settings.
    /// </summary>
    public class SoundSettings
    {
        /// <summary>
        /// Config file save key.
        /// </summary>
        public const string SAVE_FILE_KEY = "soundSettings.cfg";

        /// <summary>
        /// BGM_Volume
        /// </summary>
        public bool bgmActive = true;
        /// <summary>
        /// SetBGM_ON forces this to 1 or 0 from bgmActive, so Init overwrites any other loaded
        /// value.
        /// </summary>
        public float bgmVolume = 1.0f;

        /// <summary>
        /// SFX_Volume
        /// </summary>
        public bool sfxActive = true;
        public float sfxVolume = 1.0f;
    }

    /// <summary>
    /// Sound Manager
    /// </summary>
    public class SoundMgr : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake. While it is null, the static BGM, SFX and CLICK helpers do nothing.
        /// </summary>
        public static SoundMgr Inst = null;

        [HideInInspector]
        public SoundSettings settings;
        [HideInInspector]
        public AudioSource bgmAudio;
        [HideInInspector]
        public GameObject bgmObject;

        [HideInInspector]
        public AudioSource sfxAudio;
        [HideInInspector]
        public GameObject sfxObject;

        /// <summary>
        /// Holds every spawned SFX object until checkForFinishedSFX destroys it. SetSFX_ON walks
        /// this list to apply a volume change to sounds still alive.
        /// </summary>
        [HideInInspector]
        public LinkedList<GameObject> sfxObjects;

        public string bgmPath = "Sound/BGM/";
        public string bgmObjPath = "Sound/BGM/BGM_Object";

        public string sfxPath = "Sound/SFX/";
        public string sfxObjPath = "Sound/SFX/SFX_Object";

        /// <summary>
        /// Unity スクリプトのインスタンスがロードされた時に Awake が呼ばれます。
        /// Unity 自体が起動されたときにも Awake が呼ばれるので、Scene に存在するオブジェクトにも Awake は呼ばれます。
        /// </summary>
        void Awake()
        {
            SoundMgr.Inst = this;

            // シーンを遷移しても破棄しないで残します。
            DontDestroyOnLoad(this.gameObject);
            // Must exist before the coroutine starts and before SetSFX_ON or PlaySFX run, since
            // they all read it.
            sfxObjects = new LinkedList<GameObject>();

            // if we dont have any settings data, use default(everything set to 1)
            if (settings == null)
            {
                settings = new SoundSettings();
            }

            // The coroutine runs as long as this object lives, and DontDestroyOnLoad keeps it
            // across scene loads.
            StartCoroutine(checkForFinishedSFX());
        }

        /// <summary>
        /// load settings
        /// </summary>
        public void Init(SoundSettings _s = null)
        {
            Debug.Log("Sound Manager Init()");

            // When called with null, the settings already held (defaults from Awake) are applied
            // again.
            if(_s != null)
            {
                this.settings = _s;
            }
            // These calls also rewrite both volumes to 1 or 0 from the active flags.
            SetBGM_ON(settings.bgmActive);
            SetSFX_ON(settings.sfxActive);
        }

        /// <summary>
        /// Check and delete playedFXs
        /// </summary>
        private IEnumerator checkForFinishedSFX()
        {
            while (true)
            {
                if (sfxObjects.First != null)
                {
                    LinkedListNode<GameObject> ni = sfxObjects.First;
                    while (ni != null)
                    {
                        LinkedListNode<GameObject> node = ni;
                        AudioSource sfxAudio = node.Value.GetComponent<AudioSource>();
                        // Next is read before Remove, because a removed node is detached and its
                        // Next becomes null.
                        ni = node.Next;
                        if (sfxAudio == null)
                        {
                            GameObject.Destroy(node.Value);
                            sfxObjects.Remove(node);
                        }
                        else
                        {
                            // A clip that failed to load never plays, so its object goes too.
                            if (!sfxAudio.isPlaying)
                            {
                                GameObject.Destroy(node.Value);
                                sfxObjects.Remove(node);
                            }
                        }
                    }
                }
                // Sweeps once per second, so a finished SFX object can remain for up to a second.
                yield return new WaitForSeconds(1.0f);
            }
        }

        /// <summary>
        /// BGM on/off
        /// </summary>
        /// <param name="_isOn"></param>
        public void SetBGM_ON(bool _isOn)
        {
            settings.bgmActive = _isOn;
            // Volume is all or nothing: 1 when on, 0 when off.
            settings.bgmVolume = settings.bgmActive ? 1f : 0f;

            if (bgmAudio != null)
            {
                bgmAudio.volume = settings.bgmVolume;
            }
        }

        /// <summary>
        /// SFX on/off
        /// </summary>
        /// <param name="_isOn"></param>
        public void SetSFX_ON(bool _isOn)
        {
            settings.sfxActive = _isOn;
            settings.sfxVolume = settings.sfxActive ? 1f : 0f;

            // Only sounds still in the list change here. Later sounds pick up sfxVolume in
            // PlaySFX.
            for (var node = sfxObjects.First; node != null; node = node.Next)
            {
                AudioSource sfxAudio = node.Value.GetComponent<AudioSource>();

                if (sfxAudio != null)
                {
                    sfxAudio.volume = settings.sfxVolume;
                }
            }
        }


        /// <summary>
        /// Plays the named resource as looping BGM.
        /// </summary>
        public void PlayBGM(string _name)
        {
            // _name must not be null here. The static BGM wrapper checks that before calling.
            if (_name.Length < 1)
                return;
            // While BGM is off, nothing is loaded or started. SetBGM_ON starts no track, so a
            // caller that turns BGM on plays its track again.
            if (!settings.bgmActive)
                return;

            // If we didn't find the Object,Create Object.
            if (bgmAudio == null)
            {
                // The BGM object is created from a prefab on first use and then reused for later
                // tracks.
                bgmObject = Instantiate(UnityEngine.Resources.Load(bgmObjPath)) as GameObject;
                bgmAudio = bgmObject.GetComponent<AudioSource>();
            }

            AudioClip clip = UnityEngine.Resources.Load(this.bgmPath + _name) as AudioClip;
            bgmAudio.volume = settings.bgmVolume;
            // Replacing the clip on the same source switches tracks instead of layering them.
            bgmAudio.clip = clip;
            bgmAudio.loop = true;
            bgmAudio.Play();

            // Set parent.(for delete)
            bgmObject.transform.parent = this.gameObject.transform;
        }

        /// <summary>
        /// Stop BGM
        /// </summary>
        public void StopBGM()
        {
            if (bgmAudio != null)
            {
                bgmAudio.Stop();

                // When the destroy takes effect at the end of the frame, bgmAudio compares equal
                // to null, so the next PlayBGM builds a new object.
                GameObject.Destroy(bgmObject);
            }
        }


        /// <summary>
        /// Plays the named resource once as SFX.
        /// </summary>
        public void PlaySFX(string _name)
        {
            if (_name.Length < 1)
                return;
            if (!settings.sfxActive)
                return;

            // Each SFX gets its own object, so overlapping sounds do not cut each other off.
            GameObject newSfxObject = Instantiate(UnityEngine.Resources.Load(sfxObjPath)) as GameObject;
            AudioSource sfxAudio = newSfxObject.GetComponent<AudioSource>();
            AudioClip clip = Resources.Load(sfxPath + _name) as AudioClip;
            sfxAudio.volume = settings.sfxVolume;
            sfxAudio.clip = clip;
            sfxAudio.loop = false;
            sfxAudio.PlayOneShot(sfxAudio.clip);

            // Set parent.(for delete)
            newSfxObject.transform.parent = this.gameObject.transform;
            // Listed so the sweep can destroy it once it has stopped playing.
            sfxObjects.AddLast(newSfxObject);
        }

        /// <summary>
        /// BGM 재생
        /// </summary>
        /// <param name="_name"></param>
        public static void BGM(string _name)
        {
            // Callers need no checks: this is a no-op before the manager's Awake and for a null
            // name.
            if (SoundMgr.Inst != null)
            {
                if (_name != null)
                {
                    SoundMgr.Inst.PlayBGM(_name);
                }
            }
        }

        /// <summary>
        /// SFX 재생
        /// </summary>
        /// <param name="_name"></param>
        public static void SFX(string _name)
        {
            if (SoundMgr.Inst != null)
            {
                if (_name != null)
                {
                    SoundMgr.Inst.PlaySFX(_name);
                }
            }
        }

        /// <summary>
        /// SFX 재생
        /// </summary>
        public static void CLICK()
        {
            if (SoundMgr.Inst != null)
            {
                // Fixed resource name, resolved under sfxPath.
                SoundMgr.Inst.PlaySFX("ui_click");
            }
        }


    }
}
