// Stand-in for Unity's built-in components and assets: they hold their values; nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int _width, int _height) { width = _width; height = _height; }

		/// PNG の大きさだけを読む
		public bool LoadImage(byte[] data)
		{
			// Only the width and height in a PNG header are read, and no pixels are kept. Unity
			// decodes the whole image and also takes JPG data, which returns false here.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string _text) { text = _text; }
		public override string ToString() { return text; }
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = (float)lengthSamples / frequency;
			return clip;
		}
	}

	/// 鳴らした音を報告する。止めるか一時停止するか、ループしない音が終わるまで鳴っている
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		bool m_playing;
		float m_start;

		public bool isPlaying
		{
			get { return m_playing && (loop || clip == null || clip.length <= 0 || Host.Time - m_start < clip.length); }
		}
		public void Play()
		{
			m_playing = true;
			m_start = Host.Time;
			Host.Report("sound", (clip ? clip.name : "(no clip)") + (gameObject != null ? " on " + gameObject.name : string.Empty));
		}
		public void Pause() { m_playing = false; }
		public void Stop() { m_playing = false; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;

		/// <summary>
		/// propertyName is ignored, so any name sets color. Unity sets the named shader property.
		/// </summary>
		public void SetColor(string propertyName, Color value) { color = value; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
		Material m_own;

		// Unity と同じく、触れたときにこのレンダラー用の複製を作る
		public Material material
		{
			get
			{
				if (m_own == null)
				{
					m_own = new Material();
					m_own.mainTexture = sharedMaterial.mainTexture;
					m_own.color = sharedMaterial.color;
				}
				return m_own;
			}
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class CharacterController : Component
	{
	}

	/// 当たり判定: Transform の大きさの球
	public class SphereCollider : Component
	{
		public float radius = 0.5f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Objects)
				{
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				}
				return null;
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (position.x / Screen.width * 2 - 1) * TanHalf * Aspect;
			float y = (position.y / Screen.height * 2 - 1) * TanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.rotation.Inverse() * (position - transform.position);
			if (p.z <= 0) return new Vector3(-1, -1, p.z);
			return new Vector3((p.x / (p.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (p.y / (p.z * TanHalf) + 1) / 2 * Screen.height, p.z);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (GameObject go in Host.Objects)
			{
				// Only SphereColliders are hit here. Unity's raycast tests colliders of every
				// kind.
				SphereCollider col = go.GetComponent<SphereCollider>();
				if (col == null || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				Vector3 s = go.transform.localScale;
				float r = col.radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				Vector3 oc = ray.origin - go.transform.position;
				float b = Vector3.Dot(oc, ray.direction);
				float disc = b * b - (Vector3.Dot(oc, oc) - r * r);
				if (disc < 0) continue;
				float d = -b - (float)Math.Sqrt(disc);
				// A ray that starts inside the sphere hits its far side here. Unity does not
				// report a collider that the ray starts in.
				if (d < 0) d = -b + (float)Math.Sqrt(disc);
				if (d < 0 || d > best) continue;
				best = d;
				found = true;
				hitInfo.transform = go.transform;
				hitInfo.distance = d;
			}
			return found;
		}
	}
}
