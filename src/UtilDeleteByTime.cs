/*
 * Counts time down each frame, using unscaled time when unTimeScale is set, and destroys its
 * GameObject on the first Update after time reaches zero or below.
 */
using UnityEngine;

[AddComponentMenu("Rg/UtilDeleteByTime")]
public class UtilDeleteByTime : MonoBehaviour
{
	public bool unTimeScale = false;
	public float time = 3.0f;

	void Start ()
	{
	
	}
	
	void Update ()
    {
		if( time <= 0.0f )
        {
			Destroy( gameObject );
		}
        else if( unTimeScale )
        {
			time -= Time.unscaledDeltaTime;
		}
        else
        {
			time -= Time.deltaTime;
        }
    }
}
