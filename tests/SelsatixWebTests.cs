/*
 * Round-trips the web layer's result record and Base64 helper, and checks its MD5 output against
 * fixed expected values.
 */
using System.Globalization;
using SELSATIX.Web;
using Xunit;

public class SelsatixWebTests
{
	[Fact]
	public void ResultFieldsToIniAndBack()
	{
		// The culture is switched to one that uses a comma decimal point, and the finally block
		// restores it so later tests keep their own culture.
		CultureInfo old = CultureInfo.CurrentCulture;
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		CultureInfo.CurrentCulture = comma;                 // float text must not follow the culture
		try
		{
			NWResult r = new NWResult( 3, "log", "泡泡=1" ) { Delay = 1f / 3f, From = "srv" };
			NWResult back = NWResult.FromString( r.ToString(), '\n' );
			Assert.Equal( 3, back.Error );
			Assert.Equal( "log", back.Log );
			Assert.Equal( "泡泡=1", back.ResultText );
			// Exact equality for one third means the float text keeps enough digits to read back
			// the same value.
			Assert.Equal( 1f / 3f, back.Delay );
			Assert.Equal( "srv", back.From );
			Assert.Equal( "", back.Debug );                 // null string field comes back empty
		}
		finally
		{
			CultureInfo.CurrentCulture = old;
		}
	}

	[Fact]
	public void Base64RoundTrips()
	{
		Assert.Equal( "aGk=", NWBase64.Base64Encrypt( "hi" ) );
		Assert.Equal( "泡泡 bubble", NWBase64.Base64Decrypt( NWBase64.Base64Encrypt( "泡泡 bubble" ) ) );
	}

	[Fact]
	public void MD5IsStandardHex()
	{
		// The two parts hash as one string, so the expected value is the standard MD5 of hello.
		Assert.Equal( "5d41402abc4b2a76b9719d911017c592", NWMD5.EnMD5( "hel", "lo" ) );
		Assert.Equal( "d41d8cd98f00b204e9800998ecf8427e", NWMD5.EnMD5( "", "" ) );   // bytes below 0x10 keep their zero
	}
}
