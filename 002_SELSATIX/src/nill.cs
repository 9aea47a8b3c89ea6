using System.Globalization ;

namespace SELSATIX
{
	/// <summary>
	/// 一段文字的值：INI 与表格的格子都存成它，按需要读成文字、整数或小数
	/// A value held as text; default(nill) reads as "" or 0.
	/// </summary>
	public struct nill
	{
		/// <summary>
		/// 
		/// </summary>
		private string mText ;
		/// <summary>
		/// 
		/// </summary>
		/// <param name="_text"></param>
		public nill( string _text )
		{
			mText = _text ;
		}
		/// <summary>
		/// 
		/// </summary>
		public string AsString
		{
			get
			{
				return mText ?? string.Empty ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public int AsInt
		{
			get
			{
				int rs ;
				// Empty or bad text gives 0.
				if( !int.TryParse( mText , NumberStyles.Integer , CultureInfo.InvariantCulture , out rs ) )
					rs = 0 ;
				return rs ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public float AsFloat
		{
			get
			{
				float rs ;
				// Empty or bad text gives 0.
				if( !float.TryParse( mText , NumberStyles.Float , CultureInfo.InvariantCulture , out rs ) )
					rs = 0f ;
				return rs ;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public static implicit operator nill( string _text )
		{
			return new nill( _text ) ;
		}
		/// <summary>
		/// 
		/// </summary>
		public static implicit operator nill( int _value )
		{
			return new nill( _value.ToString( CultureInfo.InvariantCulture ) ) ;
		}
		/// <summary>
		/// 
		/// </summary>
		public static implicit operator nill( float _value )
		{
			// "R" writes the shortest text that reads back to the same float.
			return new nill( _value.ToString( "R" , CultureInfo.InvariantCulture ) ) ;
		}
		/// <summary>
		/// 
		/// </summary>
		public static implicit operator string( nill _value )
		{
			return _value.AsString ;
		}
		/// <summary>
		/// 
		/// </summary>
		public static explicit operator int( nill _value )
		{
			return _value.AsInt ;
		}
	}
}
