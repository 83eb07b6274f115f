// Stand-in for the Unity engine: renderers, sprites, textures and particles. They keep the values
// the game sets and draw nothing.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Behaviour
	{
		Material mMaterial;

		public Material material
		{
			get { return mMaterial ?? (mMaterial = new Material()); }
		}
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public Rect textureRect
		{
			get { return rect; }
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// The pivot is dropped in this stub; a Unity sprite keeps the pivot it is created
			// with.
			return new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture.name };
		}
	}

	/// <summary>
	/// Its bounds follow the sprite's rectangle and pixels per unit.
	/// </summary>
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public Bounds bounds
		{
			// The box here is centred at the origin and ignores the transform; Unity gives
			// world-space bounds around the renderer.
			get { return new Bounds { size = sprite ? (Vector3)(sprite.rect.size / sprite.pixelsPerUnit) : Vector3.zero }; }
		}
	}

	public class LineRenderer : Renderer
	{
		Vector3[] mPositions = new Vector3[0];

		public int positionCount
		{
			get { return mPositions.Length; }
			set { Array.Resize(ref mPositions, value); }
		}

		public void SetPositions(Vector3[] positions)
		{
			Array.Copy(positions, mPositions, Math.Min(positions.Length, mPositions.Length));
		}

		public Vector3 GetPosition(int index)
		{
			return mPositions[index];
		}
	}

	public enum TextureFormat
	{
		RGB24,
	}

	/// <summary>
	/// A blank image: nothing is drawn, so nothing can be read from the screen.
	/// </summary>
	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
		{
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		/// <summary>
		/// A PNG file of the texture's size, every pixel black.
		/// </summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal))
			{
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++)
					zlib.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			WriteChunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
			WriteChunk(png, "IDAT", pixels.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] BigEndian(int value)
		{
			return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
		}

		static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] typeAndData = type.Select(c => (byte)c).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typeAndData)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			png.Write(BigEndian(data.Length), 0, 4);
			png.Write(typeAndData, 0, typeAndData.Length);
			png.Write(BigEndian((int)~crc), 0, 4);
		}
	}

	public enum ParticleSystemStopBehavior
	{
		StopEmitting,
	}

	public enum ParticleSystemSimulationSpace
	{
		Local,
		World,
	}

	/// <summary>
	/// Keeps its playing state and module values; no particle is drawn.
	/// </summary>
	public class ParticleSystem : Component
	{
		bool mIsPlaying;
		Color mStartColor = Color.white;
		ParticleSystemSimulationSpace mSimulationSpace;
		float mRadius = 1f;

		public bool isPlaying
		{
			get { return mIsPlaying; }
		}

		public MainModule main
		{
			get { return new MainModule(this); }
		}

		public ShapeModule shape
		{
			get { return new ShapeModule(this); }
		}

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
				ps.mIsPlaying = true;
		}

		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
		{
			foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
				ps.mIsPlaying = false;
		}

		/// <summary>
		/// Only this system is paused in this stub; Unity's Pause() also pauses child systems by
		/// default.
		/// </summary>
		public void Pause()
		{
			mIsPlaying = false;
		}

		public struct MainModule
		{
			ParticleSystem mSystem;

			internal MainModule(ParticleSystem system)
			{
				mSystem = system;
			}

			public Color startColor
			{
				get { return mSystem.mStartColor; }
				set { mSystem.mStartColor = value; }
			}

			public ParticleSystemSimulationSpace simulationSpace
			{
				get { return mSystem.mSimulationSpace; }
				set { mSystem.mSimulationSpace = value; }
			}
		}

		public struct ShapeModule
		{
			ParticleSystem mSystem;

			internal ShapeModule(ParticleSystem system)
			{
				mSystem = system;
			}

			public float radius
			{
				get { return mSystem.mRadius; }
				set { mSystem.mRadius = value; }
			}
		}
	}
}
