using System.IO;
using mivitia.VeldeTor;
using Xunit;

public class BaseTests
{
	[Fact]
	public void LangGetFillsPlaceholdersAndGivesEmptyForUnknownIds()
	{
		Assert.Equal("确认出售狐狸?", Lang.inst().Get(2, 41, "狐狸"));
		Assert.Equal("通关 3-7 BOSS奖励", Lang.inst().Get(2, 63, 3, 7));
		Assert.Equal("", Lang.inst().Get(2, 999999));
	}

	[Fact]
	public void FileHashIsMd5WithoutLeadingZerosPerByte()
	{
		string tPath = System.IO.Path.GetTempFileName();
		File.WriteAllText(tPath, "abc");
		// md5("abc") = 90 01 50 98 3c d2 4f b0 d6 96 3f 7d 28 e1 7f 72: each byte in hex without its leading zero
		Assert.Equal("90150983cd24fb0d6963f7d28e17f72", UtilHash.GetFileHash(tPath));
		// Once the file is deleted the hash is the empty string, so a missing file does not throw.
		File.Delete(tPath);
		Assert.Equal("", UtilHash.GetFileHash(tPath));
	}
}
