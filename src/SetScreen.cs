using UnityEngine;

public class SetScreen : MonoBehaviour 
{
	public enum SetScreenType
	{
		DontSet,
		SetMobileResolutionScale,
		SetDesignResolutionScale
	}

	/// <summary>
	/// 分辨率的适配类型.
	/// </summary>
	public SetScreenType setType = SetScreenType.SetMobileResolutionScale;
	
	public int designedWidth = 1280;
	public int designedHight = 768;

    public bool autoSet = true;
	/// <summary>
	/// 固定宽度.
	/// </summary>
	private int scaleWidth;

	/// <summary>
	/// 固定高度.
	/// </summary>
	private int scaleHeight;


	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
        if (autoSet)
        {
           
          
            Set();
        }
	}

	/// <summary>
	/// Sets the resolution.
	/// </summary>
	public void Set()
	{
		if(setType == SetScreenType.SetDesignResolutionScale)
		{
			this.SetDesignResolutionScale();
		}
		
		else if(setType == SetScreenType.SetMobileResolutionScale)
		{
			this.SetMobileResolutionScale();
		}
		else
		{
			Debug.Log("Don't Set Screen Resolution!");
		}
	}

	/// <summary>
	/// Sets the size of the mobile resolution change.
	/// </summary>
	public void SetMobileResolutionScale()
	{
		if (scaleWidth == 0 && scaleHeight == 0)  // First time
		{
            // Use current Metrics
            int actualWidth = Screen.currentResolution.width;
            int actualHeight =Screen.currentResolution.height;
            int canditateWidth =  designedWidth;
            int canditateHeight = designedHight;
         
            float designedRatio = (float)canditateWidth / (float)canditateHeight;
            float screenRatio =(float)actualWidth/ (float)actualHeight;
          
            // Resize
            if (designedRatio < screenRatio)
            {

                canditateWidth = Mathf.FloorToInt(canditateHeight * (screenRatio));
            }
            else if (designedRatio > screenRatio)
            {
                // Scale
                canditateHeight = Mathf.FloorToInt(canditateWidth / (screenRatio));
            }
            
            // Upscale
            float upscale = (float)canditateWidth / (float)actualWidth;
            if (upscale < 1.0f)
            {
                this.scaleWidth = canditateWidth;
                this.scaleHeight = canditateHeight;
            }
		}
		
		if (scaleWidth > 0 && scaleHeight > 0) // Binding
		{
            // Scale Correct
            if(scaleWidth % 2 == 0)
            {
                scaleWidth = scaleWidth + 1;
            }
            else
            {
                scaleWidth = scaleWidth - 1;
            }
            Debug.Log("SetMobileResolutionScale:" + scaleWidth + ":" + scaleHeight);
            Screen.SetResolution(scaleWidth, scaleHeight, true);
		}
	}
	
	/// <summary>
	/// Sets the size of the design resolution scale.
	/// </summary>
	public void SetDesignResolutionScale()	
	{
		Screen.SetResolution(designedWidth, designedHight, true);
	}

	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
	}
}
