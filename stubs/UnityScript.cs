// Stand-in for the two calls of UnityScript's runtime (UnityScript.Lang and Boo.Lang) that the
// converted scripts keep: parseInt and the string "+" of Boo. No registry serves these libraries.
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

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's "+" of a string and any value: the string joined with the value's text
		public static string op_Addition( string s, object o ) { return s + o; }
	}
}
