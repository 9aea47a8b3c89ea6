/*
 * Checks the SELSATIX text helpers on their own: ini and table parsing and printing, text files
 * and report sections on disk, weighted dice and random picks, and the base-52 number codec. Each
 * fact builds its objects from literal text or a temp file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SELSATIX;
using Xunit;

public class SelsatixTests
{
	[Fact]
	public void IniParsesAndPrints()
	{
		// The key "a " is matched as "a", so spaces around a key are dropped.
		NLIni ini = new NLIni( "a = 1\r\nb=x=y\nf=2.5\na=7", '\n' );
		Assert.Equal( 7, ini["a"].AsInt );           // a repeated key overwrites
		Assert.Equal( "x=y", (string)ini["b"] );     // only the first '=' splits
		Assert.Equal( 2.5f, ini["f"].AsFloat );
		Assert.Equal( "a=7\nb=x=y\nf=2.5\n", ini.ToString() );
	}

	[Fact]
	public void IniErrorPaths()
	{
		// Three lines are skipped: one with no '=', one with an empty key and one blank, so only k
		// is left.
		NLIni ini = new NLIni( "no equals here\n=v\n\nk=abc", '\n' );
		Assert.Equal( new[] { "k" }, ini.AsArray.Select( kv => kv.Key ) );   // lines with no key skipped
		Assert.Equal( "", ini["missing"].AsString );                         // missing key: default
		Assert.Equal( 0, ini["missing"].AsInt );
		Assert.Equal( 0, ini["k"].AsInt );                                   // bad number text: 0
		Assert.Equal( 0f, ini["k"].AsFloat );
	}

	[Fact]
	public void TableTextGivesRows()
	{
		// The header line ends in "\r", yet the name column is still found.
		NLTable tab = new NLTable( "id,name\r\n1,bomb\n\n2,", '\n', ',' );
		Assert.Equal( 2, tab.Rows.Count );                // the empty line is dropped
		Assert.Equal( "bomb", tab[0]["name"].AsString );
		Assert.Equal( 2, (int)tab[1]["id"] );
		Assert.Equal( "id=2\nname=\n", tab[1].ToIni().ToString() );
		// Added to the string, the inner row becomes tab-joined text and is read back under a tab
		// header. The leading tab of its empty id cell keeps bomb in the second column.
		NLTable back = new NLTable( "id\tname\n" + new NLTable( "id,name\n,bomb", '\n', ',' )[0], '\n' );
		Assert.Equal( "bomb", back[0]["name"].AsString );     // an empty first cell keeps its column
	}

	[Fact]
	public void TextFileSavesAndReadsBack()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		string path = Path.Combine( dir, "t.txt" );
		new NLTextFile( new[] { "one", "泡泡" } ).SaveToFile( path );
		Assert.Equal( new[] { "one", "泡泡" }, new NLTextFile( path ).Lines );
		NLTextFile.SaveFile( "a\nb", path );
		Assert.Equal( "a\nb", NLTextFile.ReadFileText( path, NLTextFile.DefaultEncode ) );
		// The exact byte compare shows the byte overload writes the bytes with no encoding
		// preamble.
		NLTextFile.SaveFile( new byte[] { 0, 255 }, path );
		Assert.Equal( new byte[] { 0, 255 }, File.ReadAllBytes( path ) );
		Directory.Delete( dir, true );
	}

	[Fact]
	public void ReportReadsSections()
	{
		string path = Path.GetTempFileName();
		NLTextFile.SaveFile( "[ini]\nname=Lv1\n[/ini]\n[table]\nid\tcount\n1\t3\n[/table]", path );
		NLReport rep = new NLReport( path );
		// Deleting the file before the asserts shows the report has read everything by the end of
		// its constructor.
		File.Delete( path );
		Assert.Equal( "Lv1", rep.Ini["name"].AsString );
		Assert.Equal( 3, rep.Table[0]["count"].AsInt );
		// A report with no [table] section gets an empty table, not null.
		Assert.Empty( new NLReport( "[ini]\r\nname=Lv1\r\n[/ini]\r\n", '\n' ).Table.Rows );   // no [table]
	}

	[Fact]
	public void DiceFollowsEachModel()
	{
		// Rand stays below its max, so weight 0 is never picked, weight 100 always is and
		// an index drawn over SAFECHARS stays inside it; more hits than Count can be any of them.
		HashSet<int> own = new HashSet<int>();
		for( int i = 0 ; i < 2000 ; i ++ )
		{
			int[] top = new NLDice( "[Count=2,Model=0,FactorsString=10;20;70]" ).Dice();
			Assert.Equal( 2, top.Distinct().Count() );
			Assert.All( top, x => Assert.InRange( x, 0, 2 ) );

			// Model 1 tests each weight on its own, so only index 1 comes back even though Count
			// is 3.
			Assert.Equal( new[] { 1 }, new NLDice( "[Count=3,Model=1,FactorsString=0;100]" ).Dice() );
			own.UnionWith( new NLDice( "[Count=2,Model=1,FactorsString=100;100;100]" ).Dice() );
			// Model 2 allows repeats, and index 1 holds the only nonzero weight, so all three
			// picks are 1.
			Assert.Equal( new[] { 1, 1, 1 }, new NLDice( "[Count=3,Model=2,FactorsString=0;9;0;0]" ).Dice() );

			int[] distinct = NLRandom.Rand( 3, 5, false );
			Assert.Equal( 3, distinct.Distinct().Count() );
			Assert.All( distinct, x => Assert.InRange( x, 0, 4 ) );
			Assert.Equal( 6, new NLOXNum().Random( 6 ).Length );
		}
		Assert.Equal( new[] { 0, 1, 2 }, own.OrderBy( x => x ) );
		NLDice dice = NLSerialer.DeSerial<NLDice>( NLSerialer.Serial( new NLDice( "[Count=3,Model=2,FactorsString=0;9]" ) ) );
		Assert.Equal( NLDiceModel.pmFree, dice.Model );
	}

	[Fact]
	public void OXNumRoundTrips()
	{
		NLOXNum ox = new NLOXNum();
		Assert.Equal( "Pz", ox.NumToStr( 100 ) );       // 1*52 + 48
		// In base 52, 51 is the largest one-digit value and 52 the first two-digit one. 140607 =
		// 52^3 - 1 is the largest three-digit value, so each width boundary is round-tripped.
		foreach( int n in new[] { 0, 51, 52, 140607 } )
			Assert.Equal( n, ox.StrToNum( ox.NumToStr( n ) ) );
		Assert.Equal( "ssZ", ox.NumToStr( 5, 3 ) );       // padded with the zero character
		Assert.Equal( 5, ox.StrToNum( "ssZ" ) );
	}
}
