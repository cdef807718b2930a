using System;
using System.IO;
using System.Text;
using Message;
using Xunit;

public class BaseHandleTests
{
	[Fact]
	public void ReadsWhatTheServerWrites()
	{
		var s = new MemoryStream();
		var w = new BinaryWriter(s);
		w.Write((short)1980);
		w.Write(true);
		w.Write(1234567890123L);
		w.Write(-250);
		var name = Encoding.UTF8.GetBytes("Héros");
		w.Write((short)name.Length);
		w.Write(name);
		byte[] buffer = s.ToArray();

		int pos = 0;
		Assert.Equal(1980, BaseHandle.Read_Int16(buffer, ref pos));
		Assert.True(BaseHandle.Read_Boolean(buffer, ref pos));
		Assert.Equal(1234567890123L, BaseHandle.Read_Int64(buffer, ref pos));
		Assert.Equal(-2.5f, BaseHandle.Read_Single(buffer, ref pos));
		Assert.Equal("Héros", BaseHandle.Read_String(buffer, ref pos));
		Assert.Equal(buffer.Length, pos);
	}
}
