/*
 * Acts as a persistent singleton that the scene builds on demand. It holds static access to itself
 * and to the latest device rotation. It plays music and effects through two AudioSources of its
 * own and keeps its data in PlayerPrefs. It passes brightness and colour to the Android activity
 * through JNI.
 */
using System.Globalization;
using UnityEngine;

public class Global : MonoBehaviour 
{
	public class RotationData
	{
		public float azimut;
		public float pitch;
		public float roll;
	}

	public static Global H;
	public static RotationData rotateData;

	public float mGameDeltaTime;

	public GameObject OnSoundEventGO;
	public AudioSource mBGM;
	public AudioSource mSFX;
	public UILabel mDebugLb;

	void Awake()
	{
		// Other scripts reach this instance through H, so it is assigned before anything else
		// runs.
		H = this;

		mBGM = gameObject.AddComponent<AudioSource>();
		mSFX = gameObject.AddComponent<AudioSource>();

		rotateData = new RotationData();

		LoadSetting();

		// Keeps the object, with its audio sources, alive across scene loads.
		DontDestroyOnLoad(this);
	}
	
	// Use this for initialization
	void Start() 
	{

	}
	
	public void SaveOption()
	
	{
		if (PlayerPrefs.HasKey("useroption")) PlayerPrefs.DeleteKey("useroption");

		string option = string.Empty;
		
		PlayerPrefs.SetString("useroption", option);
		PlayerPrefs.Save();
	}

	public void LoadOption()
	{
		if (!PlayerPrefs.HasKey("useroption")) return;
		
		string option = PlayerPrefs.GetString("useroption");
		string[] options = option.Split('|');
	}

	//---------------------------------------------------
	public void SaveSetting()
	
	{
		if (PlayerPrefs.HasKey("userosetting")) PlayerPrefs.DeleteKey("userosetting");
		
		string setting = string.Empty;
		
		PlayerPrefs.SetString("userosetting", setting);
		PlayerPrefs.Save();
	}
	
	public void LoadSetting()
	{
		if (!PlayerPrefs.HasKey("userosetting")) return;
		
		string setting = PlayerPrefs.GetString("userosetting");
		string[] settings = setting.Split('|');
	}

	public void PlayClip(AudioSource source, AudioClip cl)
	{
		// A null source falls back to the effects source.
		if (source == null) source = mSFX;

		source.volume = 1f;
		source.clip = cl;
		source.Play();
	}

	public void PlayClipVolume(AudioSource source, AudioClip cl, float vol)
	{
		if (source == null) source = mSFX;

		source.volume = vol;
		source.clip = cl;
		source.Play();
	}

	public void PlayClipWithTime(AudioSource source, AudioClip cl, float t)
	{
		if (source == null) source = mSFX;

		source.clip = cl;
		source.time = t;
		source.Play();
	}

	public void PlayClipBGM(string clipName, bool bloop)
	{
		// The path must contain '/', otherwise the index throws. "Sound/Theme" gives "Theme",
		// which is compared with the clip that is playing so the same music is not restarted.
		string st = clipName.Split('/')[1];
		if (mBGM.isPlaying && mBGM.clip.name.Equals(st)) return;

		if (mBGM.isPlaying) mBGM.Stop();

		mBGM.loop = bloop;
		AudioClip ac = Resources.Load(clipName) as AudioClip;
		mBGM.clip = ac;
		mBGM.Play();
	}

	public void StopClip(AudioSource source)
	{
		if (source.isPlaying) source.Stop();
		// Clearing the clip lets the next call start fresh.
		source.clip = null;
	}

	public void StopBGM()
	{
		if (mBGM.isPlaying) mBGM.Stop();
		mBGM.clip = null;
	}


	//----------------------------------------
	public AndroidJavaObject GetNativeJO()
	{
		using AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// Returns the current Android activity; the wrapper for the UnityPlayer class is disposed
		// when the method exits.
		return UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}

	public void onSensorChanged(string v)
	{
		string[] ss = v.Split(':');

		// Expects "a:b:c" in radians, turned into whole degrees, e.g. 0.5 becomes 28.65 and
		// rounds to 29. Fewer than three parts or non-numeric text throws.
		rotateData.azimut = Mathf.Round(Mathf.Rad2Deg * float.Parse(ss[0], CultureInfo.InvariantCulture));
		rotateData.pitch = Mathf.Round(Mathf.Rad2Deg * float.Parse(ss[1], CultureInfo.InvariantCulture));
		rotateData.roll = Mathf.Round(Mathf.Rad2Deg * float.Parse(ss[2], CultureInfo.InvariantCulture));
	}

	public Vector3 GetAccelometor()
	{

		return Input.acceleration;
	}

	public Vector3 GetLocation()
	{

		LocationInfo li = Input.location.lastData;
		// Latitude, longitude and altitude are packed into x, y and z.
		return new Vector3(li.latitude, li.longitude, li.altitude);
	}
	//--------------------------------

	public void OnBright(float v)
	{
		using AndroidJavaObject activity = GetNativeJO();
		activity.Call("OnBright",v);
	}

	public void OnColor(Color c)
	{
		// Each channel is scaled from 0..1 to 0..255 and truncated, so 0.5 becomes 127.
		int r = (int)(c.r*255);
		int g = (int)(c.g * 255);
		int b = (int)(c.b * 255);

		using AndroidJavaObject activity = GetNativeJO();
		activity.Call("OnColor",r,g,b);
	}

	public void OnConnect(string v)
	{
		Debug.Log("OnConnect = " + v);
	}
}
