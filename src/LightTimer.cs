using UnityEngine;

public class LightTimer : MonoBehaviour
{
	public float lifetime;
	private float startIntensity;
	// Start is called before the first frame update
	void Start()
    {
		startIntensity = GetComponent<Light>().intensity;
    }

	// Update is called once per frame
	void Update()
	{
		if (GetComponent<Light>().intensity > 0)
		{
			// This is a linear fade: with lifetime 2, intensity drops by half its start value each
			// second. A lifetime of zero or less is replaced by 0.1.
			GetComponent<Light>().intensity -= startIntensity * Time.deltaTime / ( lifetime > 0 ? lifetime : lifetime = 0.1f);
		}
	}
}
