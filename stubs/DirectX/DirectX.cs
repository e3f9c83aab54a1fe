// Stand-in for Managed DirectX's DirectSound, which no registry serves and Mono can't load.
// It is a plain stand-in for the sound device: it keeps what the form sets and hands it back
// when read, reads the wave file it is given, makes no sound and holds nothing to release
// (Dispose does nothing). Only the members that FrmMain calls are here.
namespace Microsoft.DirectX
{
	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z)
		{
			this.X = x;
			this.Y = y;
			this.Z = z;
		}
	}
}

namespace Microsoft.DirectX.DirectSound
{
	using System;
	using System.IO;

	public enum CooperativeLevel
	{
		Priority
	}

	public enum BufferPlayFlags
	{
		Looping
	}

	public enum Mode3D
	{
		HeadRelative
	}

	public static class DSoundHelper
	{
		public static readonly Guid Guid3DAlgorithmHrtfFull = Guid.NewGuid();
	}

	public class Device
	{
		public void SetCooperativeLevel(IntPtr owner, CooperativeLevel level)
		{
		}

		public void Dispose()
		{
		}
	}

	public class BufferDescription
	{
		public bool Control3D;
		public bool ControlVolume;
		public bool ControlFrequency;
		public bool PrimaryBuffer;
		public Guid Guid3DAlgorithm;
	}

	public class Buffer
	{
		public Buffer(BufferDescription description, Device device)
		{
		}

		public void Play(int priority, BufferPlayFlags flags)
		{
		}

		public void Dispose()
		{
		}
	}

	public class SecondaryBuffer : Buffer
	{
		public SecondaryBuffer(string fileName, BufferDescription description, Device device) : base(description, device)
		{
			File.ReadAllBytes(fileName);
		}
	}

	public class Buffer3D
	{
		public Mode3D Mode;
		public Vector3 Position;
		public float MinDistance;

		public Buffer3D(SecondaryBuffer buffer)
		{
		}

		public void Dispose()
		{
		}
	}

	public struct Listener3DOrientation
	{
		public Vector3 Front;
		public Vector3 Top;
	}

	public class Listener3D
	{
		public Vector3 Position;
		public Listener3DOrientation Orientation;
		public float DopplerFactor;

		public Listener3D(Buffer buffer)
		{
		}

		public void Dispose()
		{
		}
	}
}
