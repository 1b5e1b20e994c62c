// Stand-in for the one call of UnityScript's runtime (UnityScript.Lang) that the converted
// scripts keep: parseInt. No registry serves this library.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// the integer that a string starts with, as UnityScript's parseInt reads it
		public static int parseInt( string s )
		{
			int i = 0, n = 0, sign = 1;
			s = s.Trim();
			if( i < s.Length && ( s[i] == '-' || s[i] == '+' ) ) sign = s[i++] == '-' ? -1 : 1;
			for( ; i < s.Length && char.IsDigit( s[i] ); i++ ) n = n*10 + ( s[i] - '0' );
			return sign*n;
		}
	}
}
