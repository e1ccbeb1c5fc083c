/*
 * Stores weather presets and applies one to the scene. Each WeatherData holds skybox tint, ambient
 * sky colour, water horizon colour, light colour and intensity, and a rain flag. 0.3 s after
 * Awake, the current level's weather value picks a preset to apply. The Get context-menu items
 * copy the live scene into slots 0 to 3, and the Set items apply those slots.
 */
using UnityEngine;

[System.Serializable]
public class WeatherData{
	public Color skyBoxColor;
	public Color skyColor;
	public Color waterColor;
	public Color lightColor;
	public float lightValue;

	public bool rain;//是否下雨
}


public class WhetherChange : MonoBehaviour {
	public Material sky;
	public GameObject rain;
	public Material water;
	public WeatherData[] weatherList;
	public Light light;
	public bool startRain;

	void Awake(){
		Invoke ("Init", 0.3f);
	}

	private  void Init(){
		FreashScene ();
	}

	/// <summary>
	/// Overwrites the slot with what the scene shows now, using the shader properties "_Tint" and
	/// "_horizonColor".
	/// </summary>
	private void GetWeatherData(int index=0){
		weatherList [index].skyBoxColor = RenderSettings.skybox.GetColor ("_Tint");
		weatherList [index].skyColor = RenderSettings.ambientSkyColor;
		weatherList [index].waterColor = water.GetColor ("_horizonColor");
		weatherList [index].lightColor = light.color;
		weatherList [index].lightValue	= light.intensity;
	}

	/// <summary>
	/// Writes every preset value back into the render settings, water material and light. The rain
	/// object is switched on or off to match the flag.
	/// </summary>
	private void SetWeatherData(int index=0){
		RenderSettings.skybox.SetColor("_Tint",weatherList[index].skyBoxColor);
		RenderSettings.ambientSkyColor = weatherList [index].skyColor;
		water.SetColor ("_horizonColor", weatherList [index].waterColor);
		light.GetComponent<Light>().color = weatherList[index].lightColor;
		light.GetComponent<Light>().intensity = weatherList[index].lightValue;

		if(weatherList[index].rain){
			rain.SetActive (true);
		}else {
			rain.SetActive (false);
		}
	}

	public void StopRain(){
		rain.SetActive (false);
		startRain = true;
	}
	public void StartRain(){
		rain.SetActive (true);
		startRain = false;
	}

	[ContextMenu("GetWeather1")]
	public void GetWeather1(){
		GetWeatherData (0);
	}
	
	[ContextMenu("GetWeather2")]
	public void GetWeather2(){
		GetWeatherData (1);
	}
	[ContextMenu("GetWeather3")]
	public void GetWeather3(){
		GetWeatherData (2);
	}
	[ContextMenu("GetWeather4")]
	public void GetWeather4(){
		GetWeatherData (3);
	}

	[ContextMenu("SetWeather1")]
	public void SetWeather1(){
		SetWeatherData (0);
	}
	[ContextMenu("SetWeather2")]
	public void SetWeather2(){
		SetWeatherData (1);
	}
	[ContextMenu("SetWeather3")]
	public void SetWeather3(){
		SetWeatherData (2);
	}
	[ContextMenu("SetWeather4")]
	public void SetWeather4(){
		SetWeatherData (3);
	}

	public void SetNormal(){
		// Sets the exposure on whichever skybox RenderSettings holds at the moment.
		RenderSettings.skybox.SetFloat ("_Exposure", 1.73f);
	}

	public void SetSmallSnow(){
		RenderSettings.skybox.SetFloat ("_Exposure", 1.15f);
	}

	public void SetBigSnow(){
		// Writes to the sky field, which affects the scene only if sky is the skybox in use.
		sky.SetFloat ("_Exposure", 0.83f);
	}

	public void FreashScene(){
		// Uses the weather value of the user's current level.
		int worldState = Main.Sington ().GetNowLevelData (Main.Sington ().GetUserData ().nowlevel).weather;
		if (worldState == 0) {
			// A value of 0 means random. Random.Range(0,4) excludes 4, so it picks slot 0 to 3,
			// and weatherList needs at least four entries.
			SetWeatherData (UnityEngine.Random.Range(0,4));
		} else {
			// Values from 1 up map to slot value minus 1; for example, 2 gives slot 1.
			SetWeatherData (worldState - 1);
		}
	}

}
