// The SELSATIX / SELSATIX.Web calls the game does not make itself:
// a report file, a dice roll, NLOXNum text numbers and an MD5 checksum.
using System;
using SELSATIX;
using SELSATIX.Web;

class Program
{
	static int Main( string[] args )
	{
		// Only the report file is required; the dice text, number and MD5 text fall back to the
		// defaults below.
		if( args.Length < 1 )
		{
			Console.Error.WriteLine( "usage: dotnet run --project example/Library -- <report file> [dice] [number] [md5 text]" ) ;
			return 1 ;
		}
		NLReport report = new NLReport( args[0] ) ;
		Console.WriteLine( "[ini]" ) ;
		Console.Write( report.Ini.ToString() ) ;
		Console.WriteLine( "[table] " + report.Table.Rows.Count + " rows" ) ;
		Console.Write( report.Table.ToString() ) ;

		string diceText = args.Length > 1 ? args[1] : "[Count=2,Model=2,FactorsString=10;20;70]" ;
		int[] rolled = new NLDice( diceText ).Dice() ;
		// A null roll prints as "none".
		Console.WriteLine( "dice " + diceText + " -> " + ( rolled == null ? "none" : string.Join( ",", rolled ) ) ) ;

		// int.Parse throws on a number argument that is not a whole number.
		int number = args.Length > 2 ? int.Parse( args[2] ) : 12345 ;
		NLOXNum ox = new NLOXNum() ;
		string text = ox.NumToStr( number ) ;
		// The number is turned to text and read back, so the line shows whether the round trip
		// agrees.
		Console.WriteLine( "NLOXNum " + number + " -> " + text + " -> " + ox.StrToNum( text ) ) ;

		string source = args.Length > 3 ? args[3] : "hello" ;
		Console.WriteLine( "MD5(" + source + ") = " + NWMD5.EnMD5( source, "" ) ) ;
		return 0 ;
	}
}
