/*
 * Averages instantaneous frame-rate samples over each updateInterval seconds into an "FPS" string
 * and a red, yellow or green colour, and keeps the object alive across scene loads.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	public float updateInterval = 0.5f;
		
	private string fpsText = string.Empty;	
	private Color color = Color.white;
	
	private float accum;
	private int frames;
	private float timeleft;
	
	void Awake()
	{
		// Destroys this object whenever more than one FPSDisplay exists at Awake, so a copy
		// carried over by DontDestroyOnLoad is not joined by another.
		FPSDisplay[] _FPSDisplays = FindObjectsOfType(typeof(FPSDisplay)) as FPSDisplay[];
		
		if(_FPSDisplays.Length > 1)
			DestroyObject(this.gameObject);
	}
	
	void Start()
	{
		this.timeleft = this.updateInterval;
		
		DontDestroyOnLoad(this.gameObject);
	}
		
	void Update()
	{
		this.timeleft -= Time.deltaTime;
		// Each sample is timeScale/deltaTime; at timeScale 1 and a 0.02 s frame it adds 50.
		this.accum += Time.timeScale/Time.deltaTime;
		++this.frames;
		
		if (this.timeleft <= 0.0)
		{
			float fps = this.accum / this.frames; 
			
			this.fpsText = string.Format("{0:F2} FPS", fps);
	
			// Below 10 gives red, 10 to under 30 gives yellow, and 30 or more gives green.
			if (fps < 10)
				this.color = Color.red;
			else
			if (fps < 30)
				this.color = Color.yellow;
			else
				this.color = Color.green;
				  
			this.timeleft = this.updateInterval;
			this.accum = 0.0f;
			this.frames = 0;
		}
	}
}
