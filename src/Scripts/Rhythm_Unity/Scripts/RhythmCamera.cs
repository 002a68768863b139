/*
 * Eases the camera each fixed step toward a height and depth set by the zoom flags, then pulls it
 * 80% of the way toward a target set by zoom_offset, which Rhythm derives from its gauge.
 */
using UnityEngine;

public class RhythmCamera : MonoBehaviour
{
	public enum ZOOM_TYPE
	{
		ZOOM_TYPE_FUN,
		ZOOM_TYPE_FUN2,
	};

	public bool no_zoom = false;
	public bool zoom = false;
	public int zoom_count = 0;
	public float		zoom_offset = 0f;

	// Use this for initialization
	void Start ()
	{
		SaveData.playBGM(gameObject.audio);
		if( !shoot )
		{
			shoot = GameObject.Find("Shoot");
		}
	}

	GameObject shoot;

	private void setZoom( ZOOM_TYPE _type )
	{
		if( zoom == true )
		{
			return;
		}
		zoom = true;
		zoom_count = 0;
	}

	
	void FixedUpdate ()
	{
		float acc2 = UnityEngine.Input.acceleration.y;
		if( acc2 < 0.05f && acc2 > -0.05f )
		{
			acc2 = 0.0f;
		}
		else
		{
			if( acc2 >= 0.05f )
			{
				acc2 -= 0.05f;
			}
			if( acc2 <= -0.05f )
			{
				acc2 += 0.05f;
			}
		}
		
		
		Vector3 pos = transform.position;

		if( zoom == true )
		{
			float target = 16;
			pos.y -= (pos.y-target)/(6);
			if( pos.y < target )
			{
				pos.y = target;
			}
			pos.z += (1.5f-pos.z)/(6);
		}
		else
		if( no_zoom )
		{
			pos.y += (28-pos.y)/(6);
			if( pos.y > 28 )
			{
				pos.y = 28;
			}
			pos.z -= (pos.z)/(6);
			if( pos.z < 0 )
			{
				pos.z = 0;
			}
		}
		else if( pos.y < 18 )
		{
			pos.y += (18-pos.y)/(6);
			if( pos.y > 18 )
			{
				pos.y = 18;
			}
			pos.z -= (pos.z)/(6);
			if( pos.z < 0 )
			{
				pos.z = 0;
			}
		}
		else if( pos.y > 18 )
		{
			pos.y -= (pos.y-18)/(6);
			if( pos.y < 18 )
			{
				pos.y = 18;
			}
			pos.z -= (pos.z)/(6);
			if( pos.z < 0 )
			{
				pos.z = 0;
			}
		}
		float temp = zoom_offset;
		if( zoom_offset > 12f ){
			temp = 12f;
		}

		// The target height is 18 minus zoom_offset capped at 12, and the target depth is
		// zoom_offset/6.1; e.g. 9.8 gives a height of 8.2 and a depth of 1.6, after which pos.z is
		// capped at 1.
		float taiyou = 18.0f - temp;
		float syou = zoom_offset/6.1f;
		pos.y -= (pos.y-taiyou)*0.8f;
		pos.z  -= (pos.z-syou)*0.8f;
		if( pos.z > 1 )
		{
			pos.z = 1.0f;
		}
		transform.position = pos;
	}
}
