using System;

public class BufferTool {
	/// <summary> Copies len bytes of src from srcOffset into dst at dstOffset. </summary>
	public static void CopyMemory(byte[] dst, int dstOffset, byte[] src, int srcOffset, int len)
	{
		Buffer.BlockCopy(src, srcOffset, dst, dstOffset, len);
	}
}
