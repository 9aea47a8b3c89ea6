using System;
using System.Collections.Generic ;
using System.Reflection ;
using System.Text ;
using System.Collections ;

namespace SELSATIX
{
	/// <summary>
	/// INI做得太简陋了，也不美观，应该有自己的现代化一点的配置文件
	/// 本代码无流程控制功能，它只是NLTable 的扩展
	/// NLINI is a image of a line in NLTable with a head, and its table do not with a head.
	/// </summary>
	public class NLIni
	{
		/// <summary>
		/// 
		/// </summary>
		protected Dictionary< string , nill > IniItems = new Dictionary<string, nill >() ;
		/// <summary>
		/// 
		/// </summary>
		public NLIni()
		{
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_text"></param>
		/// <param name="_linesplit"></param>
		public NLIni( string _text , char _linesplit )
		{
			ReadFromString( _text , _linesplit ) ;
		}
		////////////////////////////////////
		/// 读取
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_text"></param>
		/// <param name="_linesplit"></param>
		public void ReadFromString( string _text , char _linesplit )
		{
			_text = _text.Replace( "\r" , "" ) ;
			string[] lines = _text.Split( _linesplit ) ;
			Genarare( lines ) ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_text"></param>
		public void ReadFromString( string _text )
		{
			ReadFromString( _text , '\n' ) ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_lines"></param>
		private void Genarare( string[] _lines )
		{
			// Loading replaces all earlier items instead of merging.
			IniItems.Clear() ;
			// 对每一行载入
			for( int row = 0 ; row < _lines.Length ; row ++ )
			{
				KeyValuePair< string , string > kvp = NLString.KeyValue( _lines[ row ] ) ;
				// Lines without '=' or with '=' first give an empty key and are skipped, so blank
				// and comment-like lines drop out.
				if( !string.IsNullOrEmpty( kvp.Key ) )
				{
					string item = kvp.Key ;
					// 重复的就覆盖
					if( IniItems.ContainsKey( item ) )
					{
						IniItems[ item ] = kvp.Value ;
					}
					else
					{
						IniItems.Add( item , kvp.Value ) ;
					}
				}
			}
		}
		////////////////////////////////////
		/// 获取
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return ToString( '\n' ) ;
		}
		/// <summary>
		/// 使用CHAR分割
		/// </summary>
		/// <param name="_split"></param>
		/// <returns></returns>
		public virtual string ToString( char _split )
		{
			string text = "" ;
			foreach( KeyValuePair< string, nill > kvp in IniItems )
			{
				text += kvp.Key + "=" + kvp.Value.AsString + _split ;
			}
			return text ;
		}
		
		/// <summary>
		/// 
		/// </summary>
		public nill this[ string _key ]
		{
			get
			{
				if( IniItems.ContainsKey( _key ) )
				{
					return IniItems[ _key ] ;
				}
				else
				{
					// Missing keys give the default value rather than throwing.
					return default( nill );
				}
			}
			set
			{
				if( IniItems.ContainsKey( _key ) )
				{
					IniItems[ _key ] = value ;
				}
				else
				{
					IniItems.Add( _key , value ) ;
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public KeyValuePair< string , nill >[] AsArray
		{
			get
			{
				KeyValuePair< string , nill >[] items = new KeyValuePair<string, nill >[ IniItems.Keys.Count ] ;
				IEnumerator< string > it = IniItems.Keys.GetEnumerator() ;
				for( int i = 0 ; i < IniItems.Keys.Count ; i ++ )
				{
					it.MoveNext();
					items[ i ] = new KeyValuePair<string, nill >( it.Current , IniItems[ it.Current ] ) ;
				}
				return items ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public Dictionary< string , nill > AsDictionary
		{
			get
			{
				// This is the live dictionary, so changes through it change this object.
				return IniItems ;
			}
		}
		
	}

	
	
	/// <summary>
	/// Hashtable 的来历
	/// </summary>
	public static class NLHash
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_params"></param>
		/// <returns></returns>
		public static Hashtable Hash( params object[] _params )
		{
			if( _params == null || _params.Length < 2 )
			{
				return null ;
			}
			else
			{
				// An odd trailing argument has no partner and is ignored; repeated keys make
				// Hashtable.Add throw.
				int cou = _params.Length / 2 ;
				Hashtable tbl = new Hashtable( cou );
				for( int i = 0 ; i < cou ; i ++ )
				{
					tbl.Add( _params[ 2 * i ] , _params[ 2 * i + 1 ] ) ;
				}
				return tbl ;
			}
		}
	}

	
	/// <summary>
	/// 搞出自定义文字表示的数字。
	/// </summary>
	public class NLOXNum
	{
		/// <summary>
		/// 
		/// </summary>
		public char[] SAFECHARS = { 's' , 'P' , 'E' , 'A' , 'w' , 'Z' , 'x' , 'B' , 'T' , 'F' ,
				'd' , 'M' , 'f' , 'e' , 'X' , 'h' , 'a' , 'i' , 'Y' , 'k' ,
				'l' , 'R' , 'G' , 'n' , 'U' , 'L' , 'o' , 'Q' , 'C' , 'c' ,
				'p' , 'K' , 'q' , 'r' , 't' , 'V' , 'u' , 'D' , 'O' , 'm' ,
				'v' , 'H' , 'y' , 'W' , 'j' , 'g' , 'I' , 'S' , 'z' , 'N' , 'b' , 'J' , } ;
		/// <summary>
		/// 
		/// </summary>
		public NLOXNum()
		{
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_encode"></param>
		public NLOXNum( char[] _encode )
		{
			SAFECHARS = _encode ;
		}
		/// <summary>
		/// 
		/// </summary>
		public int OXLength
		{
			get
			{
				return SAFECHARS.Length ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_len"></param>
		/// <returns></returns>
		public int Max( int _len )
		{
			// For 52 characters and length 3 this is 140608; lengths of 6 or more exceed int range
			// and the cast does not give the true count.
			return (int)Math.Pow( SAFECHARS.Length , _len ) ;
		}
		
		
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_num"></param>
		/// <param name="_len"></param>
		/// <returns></returns>
		private string GenarateStr( int _num , int _len )
		{
			int base2 = SAFECHARS.Length;
			int num = _num ;
			string rs="";
			// Digits are peeled from the low end and prepended, so the string reads most
			// significant first; with 52 characters, 100 becomes index 1 then index 48, giving
			// "Pb".
			while( ! ( num < base2 ) )
			{
				int ind = num % base2 ;
				rs = SAFECHARS[ind] + rs ;
				num = num / base2 ;
				// With a fixed length, high digits that do not fit are dropped once the string is
				// full, so values of Max(_len) or more wrap around instead of growing the string.
				if( _len > 0 && rs.Length >= _len )
				{
					break ;
				}
			}
			// The last quotient is always below the base and is the leading digit, unless the loop
			// already filled the fixed length.
			if( _len <= 0 || rs.Length < _len )
				rs = SAFECHARS[num] + rs ;
			// Short results are left-padded with the zero-value character, so StrToNum still reads
			// them back to the same number.
			if( _len > 0 && rs.Length < _len )
			{
				int c = _len - rs.Length;
				for( int i = 0 ; i < c ; i ++ )
				{
					rs = SAFECHARS[0] + rs ;
				}
			}
			return rs;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_s"></param>
		/// <returns></returns>
		private int GenarateInt( string _s )
		{
			// An empty or null string decodes as the zero character, that is 0.
			if( string.IsNullOrEmpty( _s ) )
			{
				_s += SAFECHARS[0];
			}
			int base2 = SAFECHARS.Length;
			int len = _s.Length;
			int rs = 0;
			for( int rInd = 0 ; rInd < len ; rInd ++ )
			{
				char c = _s[rInd];
				int c0 = Array.IndexOf( SAFECHARS , c ) ;
				// Characters outside the set count as zero, so a malformed string decodes silently
				// instead of failing.
				if( c0 < 0 ) c0 = 0 ;
				if( c0 > base2 ) c0 = 0 ;
				int wInd = ( len - rInd - 1 );
				// Positional weight is base to the power of the distance from the right; Math.Pow
				// goes through double and the int cast can overflow for long strings.
				rs = rs + (int)( c0 * Math.Pow( base2 , wInd ) ) ;
			}
			return rs;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_num"></param>
		/// <returns></returns>
		public string NumToStr( int _num )
		{
			return GenarateStr( _num , 0 ) ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_num"></param>
		/// <param name="_len"></param>
		/// <returns></returns>
		public string NumToStr( int _num , int _len )
		{
			return GenarateStr( _num , _len ) ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_str"></param>
		/// <returns></returns>
		public int StrToNum( string _str )
		{
			return GenarateInt( _str ) ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_len"></param>
		/// <returns></returns>
		public string Random( int _len )
		{
			string rs = "" ;
			for( int i = 0 ; i < _len ; i ++ )
			{
				int index =  NLRandom.Rand( SAFECHARS.Length ) ;
				rs += SAFECHARS[ index ] ;
			}
			return rs ;
		}
		
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_c"></param>
		/// <returns></returns>
		public int CharValue( char _c )
		{
			return Array.IndexOf< char >( SAFECHARS , _c ) ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_c"></param>
		/// <returns></returns>
		public bool IsOXChar( char _c )
		{
			int ind = CharValue( _c ) ;
			if( ind < 0 || ind >= OXLength ) return false ;
			else
				return true ;
		}
		
	}

	
	/// <summary>
	/// 
	/// </summary>
	public static class NLRandom
	{
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public static float Rand()
		{
			// The seed is stepped on every call so that two calls in the same tick still build
			// generators with different seeds.
			AGSEED += 33767 ;
			if( AGSEED > 15707079 )
				AGSEED %= 15707079 ;
			System.Random rand = new Random( (int)DateTime.Now.Ticks % 1000 + AGSEED );
			
			// Next(1000) spans 0 to 0.999, so the result stays below 1.
			return rand.Next( 1000 ) / 1000f ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_max"></param>
		/// <returns></returns>
		public static int Rand( int _max )
		{
			// Rand() stays below 1, so this gives 0 to _max - 1.
			return (int)( _max * Rand( ) );
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_count"></param>
		/// <param name="_max"></param>
		/// <param name="_samable"></param>
		/// <returns></returns>
		public static int[] Rand( int _count , int _max , bool _samable )
		{
			if( _samable )
			{
				int[] rds = new int[_count];
				for( int i = 0 ; i < rds.Length ; i ++ )
				{
					rds[ i ] = Rand( _max ) ;
				}
				return rds ;
			}
			else
			{
				// Without repeats there cannot be more picks than values, so the count is capped
				// at _max.
				if( _count > _max ) _count = _max ;
				int[] rds = new int[_count]; // 这是最终数据
				List< int > buffer = new List<int>();// 这是中间数据，创建新数据集合
				// The pool holds 0 through _max inclusive, one more value than the cap above
				// allows for.
				for( int i = 0 ; i <= _max ; i ++ )
				{
					buffer.Add( i ) ;
				}
				for( int i = 0 ; i < _count ; i ++ )
				{
					// Rand(n) gives 0 to n - 1, so Count - 1 never draws the pool's last value, _max:
					// the picks stay in 0 .. _max - 1.
					int ind = Rand( buffer.Count - 1 ) ;
					rds[ i ] = buffer[ ind ] ;
					buffer.RemoveAt( ind ) ;
				}
				return rds ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_f0to1"></param>
		/// <returns></returns>
		public static bool Bingo( float _f0to1 )
		{
			// Rand(100) returns whole numbers from 0 to 99; a chance of 0.3 succeeds when the
			// roll is below 30.
			float rd = Rand( 100 ) ; 
			if( _f0to1 * 100 > rd )
				return true ;
			else
				return false ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_factors"></param>
		/// <returns></returns>
		public static int DartIn( int[] _factors )
		{
			int totle = 0 ;
			if( _factors != null )
			{
				for( int i = 0 ; i < _factors.Length ; i++ )
				{
					totle += _factors[ i ] ;
				}
			}
			// Null input, empty input or weights summing to zero or less give -1 so callers can
			// tell no slot was picked.
			if( ! ( totle > 0 ) ) return -1 ;
			
			float rd = Rand( totle ) ;
			
			// Subtracting each weight walks the cumulative ranges; with weights {2,3} a roll of 4
			// skips slot 0 (4-2=2) and lands in slot 1.
			for( int i = 0 ; i < _factors.Length ; i++ )
			{
				if( rd < _factors[ i ] )
				{
					return i ;
				}
				rd -= _factors[ i ] ;
			}
			// Not reached while the weights are positive (the roll stays below the total); it
			// then falls back to slot 0.
			return 0 ;
		}
		private static int AGSEED=0 ;
	}
	/// <summary>
	/// 
	/// </summary>
	[Serializable]
	public class NLDice
	{
		/// <summary>
		/// 
		/// </summary>
		public NLDiceModel Model ;
		/// <summary>
		/// 
		/// </summary>
		public int Count = 0 ;
		/// <summary>
		/// 
		/// </summary>
		private int[] Factors ;
		/// <summary>
		/// 
		/// </summary>
		public string FactorsString = string.Empty ;
		/// <summary>
		/// 
		/// </summary>
		public NLDice()
		{
			Count = 0 ;
			Model = NLDiceModel.pmTopestInSet ;
			FactorsString = string.Empty ;
		}

        public NLDice( string _str )
        {
            // The settings are expected inside square brackets, with comma-separated key=value
            // pairs.
            _str = NLString.Between(_str, "[", "]");
            NLIni ini = new NLIni( _str , ',' ) ;
            // Public fields are filled from the settings first, so the factor list is built
            // afterwards from FactorsString.
            NLSerialer.DeSerial<NLDice>( ini , this );
            UpdateFactors();

        
        }
		/// <summary>
		/// 
		/// </summary>
		public void UpdateFactors()
		{
			if( ! string.IsNullOrEmpty( FactorsString ) )
				String2Factors( FactorsString ) ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_Factors"></param>
		public void UpdateFactors( int[] _Factors )
		{
			if( _Factors == null || _Factors.Length < 1 )
			{
				// 什么都不作
			}
			else
			{
				Factors = new int[_Factors.Length] ;
				for( int i = 0 ; i < _Factors.Length ; i ++ )
				{
					Factors[i] = _Factors[i] ;
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_String"></param>
		private void String2Factors( string _String )
		{
			string[] segs = _String.Split( new char[]{ ';' } ) ;
			if( segs == null || segs.Length < 1 ) return ;
			Factors = new int[segs.Length] ;
			for( int i= 0 ; i < segs.Length ; i ++ )
			{
				// A segment that is not a whole number becomes weight 0 rather than aborting the
				// parse.
				if( !int.TryParse( segs[i] , out Factors[i] ) )
				{
					Factors[i] = 0 ;
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public int[] Dice()
		{
			// Nothing is rolled until both a positive count and at least one weight exist.
			if( Count <= 0 || Factors == null || Factors.Length < 1 ) return null ;
			switch( Model )
			{
				case NLDiceModel.pmTopestInSet :
					return RandInSet( Factors ) ;
				case NLDiceModel.pmByOwn :
					return RandByOwn( Factors ) ;
				case NLDiceModel.pmFree :
					return RandOneByOne( Factors ) ;
			}
			return new int[1] ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="dict"></param>
		/// <returns></returns>
		List<KeyValuePair<int, float>> SortByValue( Dictionary<int, float> dict ) 
		{ 
			List<KeyValuePair< int , float >> vals = new List<KeyValuePair< int , float >>() ;
			if( dict != null )
			{
				vals.AddRange(dict) ;
				vals.Sort(
					delegate( KeyValuePair<int, float> kvp1 , KeyValuePair<int,float> kvp2 ) 
					{ return (int)(kvp2.Value - kvp1.Value ) ; }
				); 
			}
			return vals; 
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_factors"></param>
		/// <returns></returns>
		private int[] RandInSet( int[] _factors )
		{
			Dictionary< int , float > results = new Dictionary<int, float >() ;
			for( int i = 0 ; i < _factors.Length ; i ++ )
			{
				// Each slot's score is a 0..99 roll scaled by its weight, so heavier slots tend
				// to rank higher.
				float rev = NLRandom.Rand( 100 ) * _factors[ i ] ;
				results.Add( i , rev ) ;
			}
			
			// Never takes more entries than there are slots.
			int takes = results.Count < Count ? results.Count : Count ;
			List< KeyValuePair< int , float > > sorts = SortByValue( results ) ;
			List< int > rs = new List< int >() ;
			foreach( KeyValuePair< int , float > kvp in  sorts.GetRange( 0 , takes ) )
			{
				rs.Add( kvp.Key ) ;
			}
			return rs.ToArray() ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_factors"></param>
		/// <returns></returns>
		private int[] RandByOwn( int[] _factors )
		{
			List< int > rind = new List<int>() ;
			for( int i = 0 ; i < _factors.Length ; i ++ )
			{
				// Each weight is read as a percentage chance for that slot to be picked on its
				// own.
				if( NLRandom.Bingo( _factors[ i ] / 100f ) )
				{
					rind.Add( i );
				}
			}
			if( rind == null || rind.Count < 1 )
				return null ;
			else if( rind.Count > Count )
			{
				// When more slots hit than Count allows, Count of them are chosen without repeats
				// by their position in the hit list.
				int[] furrind = NLRandom.Rand( Count , rind.Count , false ) ;
				int[] rind2 = new int[ furrind.Length ] ;
				for( int i = 0 ; i < furrind.Length ; i ++ )
				{
					rind2[i] = rind[ furrind[i] ];
				}
				return rind2 ;
			}
			else
			{
				return rind.ToArray() ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_factors"></param>
		/// <returns></returns>
		private int[] RandOneByOne( int[] _factors )
		{
			List< int > rind = new List<int>() ;
			// Each of the Count draws is independent, so the same slot can appear more than once.
			for( int i = 0 ; i < Count ; i ++ )
			{
				int ind = NLRandom.DartIn( _factors );
				// A draw of -1 from an empty or zero-sum weight set is skipped, so the result may
				// be shorter than Count.
				if( ind >= 0 && ind < _factors.Length )
				{
					rind.Add( ind );
				}
			}
			return rind.ToArray() ;
		}
		
	}
	
	/// <summary>
	/// 
	/// </summary>
	public enum NLDiceModel : int
	{
		/// <summary>
		/// 
		/// </summary>
		pmTopestInSet ,
		/// <summary>
		/// 
		/// </summary>
		pmByOwn ,
		/// <summary>
		/// 
		/// </summary>
		pmFree ,
	}
	
	/// <summary>
	/// 
	/// </summary>
	[Serializable]
	public class NLReport
	{
		/// <summary>
		/// 
		/// </summary>
		public NLIni Ini ;
		/// <summary>
		/// 
		/// </summary>
		public NLTable Table ;
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_filepath"></param>
		public NLReport( string _filepath )
		{
			NLSectTextFile file = new NLSectTextFile( _filepath ) ;
			Genarate( file ) ;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_text"></param>
		/// <param name="_linesplit"></param>
		public NLReport( string _text , char _linesplit)
		{
			NLSectTextFile file = new NLSectTextFile( _text  , _linesplit ) ;
			Genarate( file ) ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_file"></param>
		private void Genarate( NLSectTextFile _file )
		{
			NLTextFile tiniFile = _file[ "ini" ] ;
			NLTextFile ttableFile = _file[ "table" ] ;
			Ini = new NLIni( string.Join( "\n" , tiniFile.Lines ) , '\n' ) ;
			Table = new NLTable( string.Join( "\n" , ttableFile.Lines ) , '\n' ) ;
		}
	}
	
	
	/// <summary>
	/// 
	/// </summary>
	public class NLTextFile
    {
        /// <summary>
        /// 
        /// </summary>
        public static Encoding DefaultEncode = System.Text.Encoding.UTF8;
        /// <summary>
        /// 
        /// </summary>
        public string FilePath;
        /// <summary>
        /// 
        /// </summary>
        public List< string > Lines = new List<string >( ) ;
        /// <summary>
        /// 
        /// </summary>
        public NLTextFile()
        {
        }
		// Load file from _path
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_path"></param>
        public NLTextFile( string _path )
        {
            FilePath = _path;
            ReadFromfile( _path );
        }
		// Load file from _path
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_path"></param>
        /// <param name="_encode"></param>
        public NLTextFile( string _path , Encoding _encode )
        {
            FilePath = _path;
            ReadFromfile( _path , _encode ) ;
        }
		// Load file from _text and split by _linesplit
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_text"></param>
        /// <param name="_linesplit"></param>
        public NLTextFile( string _text , char _linesplit)
        {
            if (string.IsNullOrEmpty(_text)) return;
            string[] lines = _text.Split( _linesplit );
            if (lines != null)
            {
                Lines.AddRange(lines);
            }
        }
		// Load file from _lines
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_lines"></param>
        public NLTextFile( string[] _lines )
        {
            if (_lines != null)
            {
                this.Lines.AddRange(_lines);
            }
        }
		// read text file and covert all text to lines
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_path"></param>
        /// <param name="_encode"></param>
        public void ReadFromfile(string _path, Encoding _encode)
        {
            Lines.Clear();
            string[] lines = ReadFile(_path, _encode);
            if (lines != null)
            {
                this.Lines.AddRange(lines);
            }
        }
		// ReadFromfile by utf8
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_path"></param>
        public void ReadFromfile(string _path)
        {
            ReadFromfile( _path, DefaultEncode );
        }
		// save lines to text file
        /// <summary>
        /// 
        /// </summary>
        public void SaveToFile()
        {
            string[] lines = Lines.ToArray();
            if (lines != null)
            {
                SaveFile( lines,FilePath );
            }
        }
		// save lines to text file by new path
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_path"></param>
        public void SaveToFile(string _path)
        {
            string[] lines = Lines.ToArray();
            if (lines != null)
            {
                SaveFile(lines, _path );
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_lines"></param>
        /// <param name="_path"></param>
        public static void SaveFile(string[] _lines , string _path)
        {
            System.IO.File.WriteAllLines(_path, _lines, DefaultEncode);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_text"></param>
        /// <param name="_path"></param>
        public static void SaveFile(string _text , string _path)
        {
            System.IO.File.WriteAllText(_path, _text, DefaultEncode);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_bytes"></param>
        /// <param name="_path"></param>
        public static void SaveFile(byte[] _bytes,string _path)
        {
            System.IO.File.WriteAllBytes(_path, _bytes);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_path"></param>
        /// <param name="_encode"></param>
        /// <returns></returns>
        public static string[] ReadFile(string _path, Encoding _encode)
        {
            // A missing file gives null; the readers above skip it.
            if (!System.IO.File.Exists(_path)) return null;
        	return System.IO.File.ReadAllLines(_path, _encode);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_path"></param>
        /// <param name="_encode"></param>
        /// <returns></returns>
        public static string ReadFileText(string _path, Encoding _encode)
        {
            if (!System.IO.File.Exists(_path)) return string.Empty;
        	return System.IO.File.ReadAllText(_path, _encode);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="_path"></param>
        /// <returns></returns>
        public static string[] ReadFile(string _path)
        {
            return ReadFile(_path, DefaultEncode);
        }
	}
	/// <summary>
	/// 
	/// </summary>
	[Serializable]
	public class NLSectTextFile : NLTextFile
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_path"></param>
		public NLSectTextFile( string _path ) : base( _path )
		{}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_text"></param>
		/// <param name="_linesplit"></param>
		public NLSectTextFile( string _text , char _linesplit )
			: base( _text , _linesplit )
		{}
		/// <summary>
		/// 
		/// </summary>
		public NLTextFile this[ string _sect ]
		{
			get
			{
				return _getSect( _sect ) ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_sect"></param>
		/// <returns></returns>
		private NLTextFile _getSect( string _sect )
		{
			string chead = string.Format( "[{0}]" , _sect ) ;
			string cbody = string.Format( "[/{0}]" , _sect ) ;
			int head = Lines.IndexOf( chead ) ;
			int body = Lines.IndexOf( cbody ) ;
			// The slice takes the lines between whole "[name]" and "[/name]" lines; a section
			// without both, in that order, is empty.
			if( head < 0 || body <= head ) return new NLTextFile( ) ;
			string[] sl = new string[ body - head - 1 ];
			Lines.CopyTo( head + 1 , sl , 0 , body - head - 1 );
			return new NLTextFile( sl ) ;
		}
	}
	
	
	/// <summary>
	/// 
	/// </summary>
	public static class NLSerialer
	{
		/// <summary>
		/// 
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="_ini"></param>
		/// <returns></returns>
		public static T DeSerial< T >( NLIni _ini ) where T : new ()
		{
			T oo = new T();
			DeSerial<T>( _ini , oo ) ;
			return oo ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_ini"></param>
		public static void DeSerial< T >( NLIni _ini , T _t ) where T : new ()
		{
			if( _t == null ) _t = new T();
			// 收集类型信息
			FieldInfo[] infos = typeof(T).GetFields();
			for( int i = 0 ; i < infos.Length ; i ++ )
			{
				FieldInfo info = infos[ i ] ;
				// Enum fields are set from the integer value here and then skipped by the type
				// checks below.
				if( info.FieldType.IsEnum )
				{
					info.SetValue( _t , _ini[ info.Name ].AsInt ) ;
				}
				if(info.FieldType==typeof(int))
				{
					info.SetValue( _t , _ini[ info.Name ].AsInt ) ;
				}
				else if(info.FieldType==typeof(float))
				{
					info.SetValue( _t , _ini[ info.Name ].AsFloat ) ;
				}
				else if(info.FieldType==typeof(string))
				{
					info.SetValue( _t , _ini[ info.Name ].AsString ) ;
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_ob"></param>
		/// <returns></returns>
		public static NLIni Serial( object _ob )
		{
			NLIni ini = new NLIni( ) ;
			// 收集类型信息
			FieldInfo[] infos = _ob.GetType().GetFields();
			for( int i = 0 ; i < infos.Length ; i ++ )
			{
				FieldInfo info = infos[ i ] ;
				if(info.FieldType==typeof(int))
				{
					ini[ info.Name ]  = (int)info.GetValue( _ob );
				}
				if(info.FieldType==typeof(float))
				{
					ini[ info.Name ] = (float)info.GetValue( _ob );
				}
				if(info.FieldType==typeof(string))
				{
					ini[ info.Name ] = (string)info.GetValue( _ob );
				}
				if( info.FieldType.IsEnum )
				{
					ini[ info.Name ] = Convert.ToInt32( info.GetValue( _ob ) );
				}
			}
			return ini ;
		}
		
	}

	/// <summary>
	/// //片段截取
	/// </summary>
	public static class NLString
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_line"></param>
		/// <returns></returns>
		public static KeyValuePair<string, string> KeyValue( string _line )
		{
			string key = string.Empty ;
			string value = string.Empty ;
			// Only the first '=' splits, so values may themselves contain '='; an '=' at position
			// 0 yields no key.
			int ind = _line.IndexOf( '=' ) ;
			if(ind>0)
			{
				key = _line.Substring( 0 , ind ) ;
				key = key.Trim() ;
				value = _line.Substring( ind + 1 , _line.Length- ind - 1  )  ;
				value = value.Trim() ;
			}
			return new KeyValuePair<string, string>( key , value );
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_str"></param>
		/// <param name="_left"></param>
		/// <param name="_right"></param>
		/// <returns></returns>
		public static nill Between( string _str , string _left , string _right )
		{
			int inLeft = _str.IndexOf( _left ) ;
			int inRight = _str.IndexOf( _right );
			nill rs = "" ;
			if( inRight > inLeft && inLeft >= 0 )
			{
				// The offset of 1 assumes a one-character left marker.
				rs = _str.Substring( inLeft + 1 , inRight - inLeft - 1 );
			}
			return rs ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_str"></param>
		/// <param name="_split"></param>
		/// <param name="_left"></param>
		/// <param name="_right"></param>
		public static void LeftAndRight( string _str , string _split , out nill _left , out nill _right )
		{
			_left = "";
			_right = "";
			int inSplit = _str.IndexOf( _split ) ;
			if(inSplit<0)
			{
				return ;
			}
			else
			{
				_left = _str.Substring( 0 , inSplit ) ;
				// The right part starts one past the split, so this assumes a one-character
				// separator.
				_right = _str.Substring( inSplit+1 , _str.Length - inSplit-1 ) ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_s"></param>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static string SwapChar( string _s , int a , int b )
		{
			if( string.IsNullOrEmpty(_s) ) return string.Empty ;
			if( a < 0 || b < 0 ) return _s ;
            char[] charArray = _s.ToCharArray() ;
			if( a< charArray.Length && b < charArray.Length && a!= b )
			{
				char charTemp = charArray[a];
				charArray[a] = _s[b];
				charArray[b] = charTemp;
			}
			//返回结果
			return new string(charArray);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_a"></param>
		/// <param name="_b"></param>
		/// <returns></returns>
		public static string WeedUpDirect( string _a , string _b )
		{
			if( string.IsNullOrEmpty( _a ) && string.IsNullOrEmpty( _b ) ) return string.Empty ;
            List<char> fin = new List<char>();
            fin.AddRange(_a);
			int ind1=0 ;
			char c ;
			for( int i = 0 ; i < _b.Length ; i ++ )
			{
                c = _b[i];
                // Each character of _b moves the insertion point forward by 0 to 2 places,
                // scattering it through _a in order.
                ind1 += NLRandom.Rand(2);
                // The insert point is held below the end, so inserts never land after the last
                // character of the list.
                if (!(ind1 < fin.Count)) ind1 = fin.Count > 0 ? fin.Count - 1 : 0;
				fin.Insert( ind1 , c );
				ind1 ++ ;
			}
        		
			return new string( fin.ToArray() );
		}
	}

	/// <summary>
	/// 
	/// </summary>
	public enum NTRowType : int
	{
		/// <summary>
		/// 
		/// </summary>
		rtColumn ,
		/// <summary>
		/// 
		/// </summary>
		rtData ,
	}    
	//////////////////////////////////////
	/// NTColumn
	/// <summary>
	/// 
	/// </summary>
	public class NTColumn
	{
		/// <summary>
		/// 
		/// </summary>
		public string Name ;
		/// <summary>
		/// 
		/// </summary>
		public NTColumn()
		{}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_name"></param>
		public NTColumn( string _name )
		{
			Name = _name ;
		}
	}
	/// <summary>
	/// 
	/// </summary>
	public class NTRow
	{
		/// <summary>
		/// 
		/// </summary>
		private NLTable mTable ;
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		private string GetText()
		{
			string text = "" ;
			foreach( KeyValuePair< string , nill > kvp in Cells )
			{
				text += kvp.Value.AsString ;
			}
			return text.Trim() ;
		}
		/// <summary>
		/// 
		/// </summary>
		public NLTable Table
		{
			get
			{
				return mTable ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public Dictionary<string,nill> Cells = new Dictionary<string, nill >( ) ;
		/// <summary>
		/// 
		/// </summary>
		public bool IsEmpty = true ;
		
		/// <summary>
		/// 
		/// </summary>
		public NTRow()
		{}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_table"></param>
		public NTRow( NLTable _table )
		{
			mTable = _table ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_table"></param>
		/// <param name="_items"></param>
		public NTRow( NLTable _table , string[] _items )
		{
			mTable = _table ;
			// Only cells with both a column name and non-empty text are stored; a row with none
			// stays empty and is dropped by the table.
			if(mTable==null || _items==null ) return ;
			for( int i = 0 ; i < _items.Length ; i ++ )
			{
				string col = mTable.GetColumn( i );
				if( !string.IsNullOrEmpty( col ) && !string.IsNullOrEmpty( _items[ i ] ))
				{
					SetColumn( col , _items[ i ] ) ;
					IsEmpty = false ;
				}
			}
		}
		
		
		/// <summary>
		/// 
		/// </summary>
		public nill this[ string _column ]
		{
			get
			{
				return GetColumn( _column );
			}
			set
			{
				SetColumn( _column , value ) ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_column"></param>
		/// <returns></returns>
		public nill GetColumn( string _column )
		{
			if( Cells.ContainsKey( _column ) )
			{
				return Cells[ _column ] ;
			}
			else
			{
				return (nill)(string)null;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_column"></param>
		/// <param name="_content"></param>
		public void SetColumn( string _column , string _content )
		{
			if( Cells.ContainsKey( _column ) )
			{
				Cells[ _column ] = _content ;
			}
			else
			{
				Cells.Add( _column , _content ) ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public NLIni ToIni( )
		{
			NLIni ini = new NLIni() ;
			for( int i = 0 ; i < mTable.ColumnCount ; i ++ )
			{
				if( Cells.ContainsKey( mTable.GetColumn( i ) ) )
					ini[ mTable.GetColumn( i ) ] = Cells[ mTable.GetColumn( i ) ] ;
				else
					ini[ mTable.GetColumn( i ) ] = "";
			}
			return ini ;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override string  ToString()
		{
			string rs ="" ;
			for( int i = 0 ; i < mTable.ColumnCount ; i ++ )
			{
				string col = mTable.GetColumn( i );
				if( i > 0 )
				{
					rs += (NLTable.CharSplit);
				}
				string cell = "" ;
				if( Cells.ContainsKey( col ) ) cell = Cells[ col ] ;
				if( string.IsNullOrEmpty( cell ) ) cell = "" ;
				// Tabs inside a cell are replaced so the row still splits into the same columns.
				cell = cell.Replace( NLTable.CharSplit.ToString() , NLTable.SplitReplacer );
				rs += cell ;
			}
			return rs ;
		}
	}
	/// <summary>
	/// 
	/// </summary>
	public class NLTable
	{
		/// <summary>
		/// 
		/// </summary>
		public static char CharSplit = '\t' ;
		/// <summary>
		/// 
		/// </summary>
		public static string SplitReplacer = "|;" ;
		/// <summary>
		/// 
		/// </summary>
		protected List< string > mColumns = new List< string >() ;
		/// <summary>
		/// 
		/// </summary>
		protected List< NTRow > mRows = new List<NTRow>() ;
		
		/// <summary>
		/// 
		/// </summary>
		public NLTable()
		{}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_text"></param>
		/// <param name="_linesplit"></param>
		/// <param name="_columnsplit"></param>
		public NLTable( string _text , char _linesplit , char _columnsplit )
		{
			// Any chosen column separator is turned into a tab because parsing always splits on
			// CharSplit.
			_text = _text.Replace( _columnsplit , '\t' ) ;
			_text = _text.Replace( "\r" , "" ) ;
			string[] lines = _text.Split( _linesplit ) ;
			if( ! ( lines == null || lines.Length < 1 ) )
				Genarate( lines );
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_text"></param>
		/// <param name="_linesplit"></param>
		public NLTable( string _text , char _linesplit)
		{
			_text = _text.Replace( "\r" , "" ) ;
			string[] lines = _text.Split( _linesplit ) ;
			if( ! ( lines == null || lines.Length < 1 ) )
				Genarate( lines );
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_lines"></param>
		private void Genarate( string[] _lines )
		{
			if( _lines.Length >0 )
			{
				// 第一行是列表头
				string str = _lines[0] ;
				// The first line is taken as the header and gives the column names by position.
				string[] items = str.Split( new char[]{ CharSplit } ) ;
				GenarateHead( items ) ;
				// 对每一行载入
				for( int row = 1 ; row < _lines.Length ; row ++ )
				{
					str = _lines[row] ;
					items = str.Split( new char[]{ CharSplit } ) ;
					GenarateCell( items ) ;
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_items"></param>
		private void GenarateHead( string[] _items )
		{
			if( _items != null && _items.Length > 0 )
			{
				foreach( string item in _items )
				{
					// 将文字放例集合
					mColumns.Add( item ); 
				}
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_items"></param>
		private void GenarateCell( string[] _items )
		{
			NTRow row = new NTRow( this , _items ) ;
			// 忽略空行
			if( !row.IsEmpty )
			{
				mRows.Add( row );
			}
		}
		
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_index"></param>
		/// <returns></returns>
		public NTRow this[ int _index ]
		{
			get
			{
				return GetRow( _index ) ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public List< NTRow > Rows
		{
			get
			{
				return mRows ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_index"></param>
		/// <returns></returns>
		public NTRow GetRow( int _index )
		{
			if( _index < 0 || _index >= mRows.Count )
			{
				return null ;
			}
			else
			{
				return mRows[ _index ] ;
			}
		}
		
		/// <summary>
		/// 
		/// </summary>
		public int ColumnCount
		{
			get
			{
				return mColumns.Count;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_colname"></param>
		public void AddColumn( string _colname )
		{
			// Duplicate column names are not added.
			if( mColumns.IndexOf( _colname ) < 0 )
				mColumns.Add( _colname );
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_index"></param>
		/// <returns></returns>
		public string GetColumn( int _index )
		{
			if( _index < 0 || _index >= mColumns.Count )
			{
				return string.Empty ;
			}
			else
			{
				return mColumns[ _index ] ;
			}
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string rs= "" ;
			//第一行
			string row1="" ;
			foreach( string colum in mColumns )
			{
				if( !string.IsNullOrEmpty(row1) )
				{
					row1 += CharSplit ;
				}
				row1 += colum ;
			}
			rs += row1 + '\n' ;
			
			//第N行
			for( int row = 0 ; row < mRows.Count ; row ++ )
			{
				row1 = mRows[ row ].ToString() ;
				rs += row1 +'\n' ;
			}
			return rs ;
		}
		
	}
}
