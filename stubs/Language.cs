// Stand-in for the outside Language localisation script: Language.Get reads the table
// Languages/en.txt beside the program ("key=value" lines) and gives the key itself where it lacks one.
using System;
using System.Collections.Generic;
using System.IO;

public static class Language
{
	private static Dictionary<string, string>	dicTexts;


	public static string Get( string _sKey )
	{
		if ( dicTexts == null )
		{
			dicTexts = new Dictionary<string, string>();
			string sPath = Path.Combine( AppContext.BaseDirectory, "Languages", "en.txt" );
			if ( File.Exists( sPath ) )
			{
				foreach ( string sLine in File.ReadAllLines( sPath ) )
				{
					int iEqual = sLine.IndexOf( '=' );
					if ( iEqual > 0 )
					{
						dicTexts[sLine.Substring( 0, iEqual ).Trim()] = sLine.Substring( iEqual + 1 ).Trim();
					}
				}
			}
		}

		string sText;
		return dicTexts.TryGetValue( _sKey, out sText ) ? sText : _sKey;
	}
}
