using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using Phone = Lorritor.CoreServices.ElroZo.Logging.Log;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
	/// <summary>
	/// Summary description for DialString.
	/// </summary>
	public class DialString
	{

		private const int SEVEN_DIGIT_PHONE_LENGTH = 7;
		private const char PAUSE = ',';
		private const char WAIT = ';';
		private const char WILD = 'N';

		private static int LORRITOR_DIAL_DESTINATION_LEN_MAX = 4;
		private static string DEFAULT_LINE_ACCESS_CODE = "9";
		private static string INTERNAL_LINE_ACCESS_CODE = "0";
		private static string mDefaultLineAccessCode = DEFAULT_LINE_ACCESS_CODE;
		private static int STATION_CODE_LEN = 4;
		private static int EXCHANGE_CODE_LEN = 3;
		private static int AREA_CODE_LEN = 3;
		private static bool mIsEnabled = true;
		private static string LONG_DISTANCE_PREFIX = "1";

		// NOTE: mLineAccessCodes cannot be of the char type because it can have other
		// characters, such as the - character in "9-9"
		private static ArrayList mLineAccessCodes = new ArrayList();

		private static string EMERGENCY_911 = "911";
		private static string[] EMERGENCY_NUMBERS = 
			new string[] { EMERGENCY_911, "9911" };
					
		// Contains the digits 7, 8, 9

		private static ArrayList lineAccessCodeDigits = new ArrayList( );

		private static string[] mSpecialNumbers = new string[0];

		private static int TEN_DIGIT_DIAL_LEN = AREA_CODE_LEN+EXCHANGE_CODE_LEN+STATION_CODE_LEN;
		private static ArrayList localSevenDigitsList = new ArrayList( );
		private static ArrayList localTenDigitsList = new ArrayList( );
		private static ArrayList lorritorLinksList = new ArrayList();
		private static string localCabinetNumber = "000";

		static DialString( )
		{
			lineAccessCodeDigits.Add( "7" );
			lineAccessCodeDigits.Add( "8" );
			lineAccessCodeDigits.Add( "9" );

			mLineAccessCodes.Add( DEFAULT_LINE_ACCESS_CODE );
		}

		/// <summary>
		/// Removes the separators ( ) - and space, then cuts at the first p, f, P, F, * or #, so
		/// only the dialled part is kept. For example, "(555) 123-4567 p89" becomes "5551234567".
		/// </summary>
		public static string CleanNumber(string number)
		{
			number = number.Replace("(", "");
			number = number.Replace(")", "");
			number = number.Replace("-", "");
			number = number.Replace(" ", "");
			string reserved = "pfPF*#";
			char[] reservedchars = reserved.ToCharArray();
			int index = number.IndexOfAny(reservedchars);
			if(index>=0)
			{
				number = number.Substring(0,index);	
			}
			return number;
		}

		/// <summary>
		/// Returns the digits that follow the main number, starting at the first p, f, P, F, * or
		/// #, with separators removed. For example, "555-1234 p 12" gives "p12". A number with none
		/// of those characters gives "".
		/// </summary>
		public static string AddOnNumber(string number)
		{
			string reserved = "pfPF*#";
			char[] reservedchars = reserved.ToCharArray();
			int index = number.IndexOfAny(reservedchars);
			if(index>=0) //found the DTMF delimiters
			{
				number = number.Replace("(", "");
				number = number.Replace(")", "");
				number = number.Replace("-", "");
				number = number.Replace(" ", "");

				// The index is found again because removing separators shifts the delimiter's
				// position in the string.
				index = number.IndexOfAny(reservedchars);
				number = number.Substring(index);	
			}
			else
			{
				number = "";
			}
			return number;
		}


		/// <summary>
		/// This is the method that evaluates a phone number and replaces it with a
		/// phone number that includes line access codes, if applicable.
		/// </summary>
		/// <param name="phoneNumber"></param>
		/// <returns></returns>
		public static string GetDialPlanNumber( string phoneNumber )
		{
			// Returns "<access code>@<number><post-dial digits>". The branches are tested in order
			// and the first match wins, so moving a test changes which access code a number gets.
			Phone.OutputDebug( "getDialPlanNumber(" + phoneNumber + ")" );
			if ( phoneNumber == null )
			{
				Phone.OutputDebug( "Phone number is null. Returning null." );
				return null;
			}

			// Only digits and * # + N ; , F P survive, so a lowercase 'p' is dropped here rather
			// than starting the post-dial part.
			phoneNumber = stripSeparators( phoneNumber );
			// Empty input, or input made only of separators, is returned as "" with no access
			// code.
			if ( phoneNumber.Length == 0 )
			{
				Phone.OutputDebug( "Phone number is empty so returning:" + phoneNumber );
				return phoneNumber;
			}
			
			// The post dial portion is the string starting with the first #, P, *, F, , or ;
			string postDialPortion = extractPostDialPortion( phoneNumber );
			
			// The dial portion is up to the first post dial character.
			string dialPortion = extractNetworkPortionAlt( phoneNumber );
			
			string lineAccessCode = mDefaultLineAccessCode;
			
			// This variable is for telling whether or not we need to put a long distance
			// prefix of "1" on the number. Sometimes the operator automatically puts a "1"
			// on all 10-digit numbers so by default, we don't need to put a "1" in front.
			bool needLongDistancePrefix = false;
			
			// Emergency numbers are tested first, so "911..." and "9911..." are always sent as
			// "0@911" whatever else the lists hold. Any digits after the emergency prefix are
			// dropped.
			if ( isEmergencyNumber( dialPortion ) )
			{
				Phone.OutputDebug( "Phone number is emergency number." );
				lineAccessCode = INTERNAL_LINE_ACCESS_CODE;
				dialPortion = EMERGENCY_911;
			}
			else if ( isEmergencyNumberWithLac( dialPortion ) )
			{
				Phone.OutputDebug( "Phone number is emergency number with line access code." );
				// For example, "8911" with "8" in LineAccessCodes gives "8@911". The number is
				// known to start with a configured code, so this is never null.
				lineAccessCode = extractLineAccessCode( dialPortion );
				dialPortion = stripLineAccessCode( dialPortion, lineAccessCode );
				// no need to strip the long distance prefix since emergency numbers are 
				// 3-digit numbers
			}
			else if ( isSpecialNumber( dialPortion ) )
			{
				Phone.OutputDebug( "Phone number is special number." );
				// no need to alter lineAccessCode, it's correct as is
				// no need to strip the long distance prefix since it can't be applied
				// to special numbers
			}
			else if ( isLorritorDialDestination( dialPortion ) )
			{
				Phone.OutputDebug( "Phone number is LORRITOR dial destination." );
				// override any line access codes
				lineAccessCode = INTERNAL_LINE_ACCESS_CODE;
				// no need to strip the long distance prefix since it can't be applied
				// to LORRITOR dial destinations
			}
            else if (isLorritorLink(dialPortion))
            {
                Phone.OutputDebug("Phone number is LORRITOR-Link.");
                // override any line access codes
                lineAccessCode = INTERNAL_LINE_ACCESS_CODE;
                // no need to strip the long distance prefix since it can't be applied
                // to LORRITOR dial destinations
            }
			else if ( !mIsEnabled )
			{
				// The auto line access feature is disabled.
				Phone.OutputDebug( "Auto line access code is disabled. Setting to " + DEFAULT_LINE_ACCESS_CODE );
				lineAccessCode = DEFAULT_LINE_ACCESS_CODE;
			}
			else if ( isLocalSeven( dialPortion ) )
			{
				Phone.OutputDebug( "Phone number is local 7-digit number." );
				dialPortion = stripLongDistancePrefix( dialPortion );
				// This is safe because isLocalSeven has proved the number is 10 digits after an
				// optional leading 1.
				dialPortion = dialPortion.Substring( AREA_CODE_LEN );
			}
			else if ( isLocalSevenWithLac( dialPortion ) )
			{
				Phone.OutputDebug( "Phone number is local 7-digit number with line access code." );
				lineAccessCode = extractLineAccessCode( dialPortion );
				dialPortion = stripLineAccessCode( dialPortion, lineAccessCode );
				dialPortion = stripLongDistancePrefix( dialPortion );
				dialPortion = dialPortion.Substring( AREA_CODE_LEN );
			}
			else if ( isLocalTen( dialPortion ) )
			{
				Phone.OutputDebug( "Phone number is local 10-digit number." );
				dialPortion = stripLongDistancePrefix( dialPortion );
				// no need to alter lineAccessCode, it's correct as is
			}
			else if ( isLocalTenWithLac( dialPortion ) )
			{
				Phone.OutputDebug( "Phone number is local 10-digit number with line access code." );
				lineAccessCode = extractLineAccessCode( dialPortion );
				dialPortion = stripLineAccessCode( dialPortion, lineAccessCode );
				dialPortion = stripLongDistancePrefix( dialPortion );
			}
			else if ( isTenDigitNumber( dialPortion ) )
			{
				Phone.OutputDebug( "Phone number is long distance 10-digit number." );
				// Some long distance 10-digit numbers require a "1" in front and some do not
				needLongDistancePrefix = true;
			}
			else if ( startsWithLineAccessCode( dialPortion ) && dialPortion.Length > 7 )
			{
				Phone.OutputDebug( "Phone number has line access code." );
				lineAccessCode = extractLineAccessCode( dialPortion );
				dialPortion = stripLineAccessCode( dialPortion, lineAccessCode );
				// no need to strip the long distance prefix since:
				//	- we're assuming whatever follows the line access code is a complete number
				//	- no number allows 9+1+(L+D+N) country codes to be used
			}
			else
			{
				Phone.OutputDebug( "Phone number has no line access code, using default." );
				// Everything else, just leave as is
				//no need to strip the long distance prefix since whatever number,
				//area code, country code it might have should stay there
			}

			Phone.OutputDebug( "Line access code is " + lineAccessCode );
			Phone.OutputDebug( "Dial portion is " + dialPortion );
			Phone.OutputDebug( "Post dial portion is " + postDialPortion );
			// The '@' separates the access code from the number that follows it.
			string res = lineAccessCode + "@" + (needLongDistancePrefix ? LONG_DISTANCE_PREFIX : "") + dialPortion + postDialPortion;
			Phone.OutputDebug( "Phone number after evaluation is " + res );
			return res;
		}

		/// <summary>
		/// Takes out all the junk like hyphens and whitespace characters.
		/// </summary>
		/// <param name="phoneNumber"></param>
		/// <returns></returns>
		public static string stripSeparators( string phoneNumber )
		{
			// Null stays null so that callers can pass it straight through.
			if ( phoneNumber == null )
				return null;

			int len = phoneNumber.Length;
			StringBuilder sb = new StringBuilder( len );
			for ( int i=0; i<len; i++ )
			{
				char c = phoneNumber[i];
				if ( isNonSeparator( c ) )
				{
					sb.Append( c );
				}
			}
			return sb.ToString( );
		}

		/// <summary>
		/// Find the first of '#', 'P', '*', 'F', ',' or ';', from that position forward, remove
		///  all separator chars from the string.
		///  
		/// </summary>
		/// <param name="phoneNumber"></param>
		/// <returns></returns>
		public static string extractPostDialPortion( string phoneNumber )
		{
			if ( phoneNumber == null )
				return null;

			int index;
		
			StringBuilder sb = new StringBuilder( );
			index = indexOfLastNetworkChar( phoneNumber );
			for ( int i=index+1,len=phoneNumber.Length; i<len; i++ )
			{
				char c = phoneNumber[i];
				if ( isNonSeparator( c ) )
				{
					sb.Append( c );
				}
			}
			return sb.ToString( );		
		}

		/// <summary>
		/// Find the first post dial character, return all dialable chars before it.
		/// </summary>
		/// <param name="phoneNumber"></param>
		/// <returns></returns>
		public static string extractNetworkPortionAlt( string phoneNumber )
		{
			if ( phoneNumber == null )
				return null;

			int len = phoneNumber.Length;
			StringBuilder sb = new StringBuilder( len );
			for ( int i=0; i<len; i++ )
			{
				char c = phoneNumber[i];
				if ( isReallyDialable( c ) )
				{
					sb.Append( c );
				}
				else if (IsStartsPostDial(c))
				{
					break;
				}
			}
			return sb.ToString( );
		}

		private static bool IsStartsPostDial(char c)
		{
			return c == ',' || c == ';' || c == 'F' || c == 'P' || c == '#' || c == '*';
		}

		private static bool isStartsPostDial( char c )
		{
			return c == ',' || c == ';' || c == 'F' || c == 'P' || c == '#' || c == '*';
		}

		/// <summary>
		/// This is a prefix match, so "911" followed by extra digits also counts.
		/// </summary>
		private static bool isEmergencyNumber( string phoneNumber )
		{
			if ( startsWithEmergencyNumber( phoneNumber ) )
				return true;
		
			return false;
		}

		private static bool startsWithEmergencyNumber( string phoneNumber )
		{

			foreach ( string number in EMERGENCY_NUMBERS )
			{
				if ( phoneNumber.StartsWith( number ) )
				{
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// All this method does is try to find a matching line access code and assumes
		/// that the rest of the phone number is the emergency number. The illegal
		/// thing would be something like 88 being a line access code (which is never 
		/// the case) and 9111111. A call manager would probably just chop off the last 
		/// digit to make it 911. 
		/// </summary>
		/// <param name="phoneNumber"></param>
		/// <returns></returns>
		private static bool isEmergencyNumberWithLac( string phoneNumber )
		{
			if ( startsWithLineAccessCode( phoneNumber ) )
			{
				string lineAccessCode = extractLineAccessCode( phoneNumber );
				phoneNumber = stripLineAccessCode( phoneNumber, lineAccessCode );


				if ( startsWithEmergencyNumber( phoneNumber ) )
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		///  This method does not work to find line access codes that are more than
		///  one digit long ie 9,999 for instance.
		/// </summary>
		/// <param name="phoneNumber"></param>
		/// <returns></returns>
		private static string extractLineAccessCode( string phoneNumber )
		{
			foreach ( string lineAccessCode in mLineAccessCodes )
			{
				if ( phoneNumber.StartsWith( lineAccessCode ) )
				{
					return lineAccessCode;
				}
			}

			return null;
		}
		
		private static bool startsWithLineAccessCode( string phoneNumber )
		{
			foreach ( string lineAccessCode in mLineAccessCodes )
			{
				if ( phoneNumber.StartsWith( lineAccessCode ) )
				{
					return true;
				}
			}

			return false;
		}		

		/// <summary>
		/// Uses the fixed digits 7, 8 and 9, not the configured LineAccessCodes.
		/// </summary>
		private static bool startsWithLineAccessCodeDigit( string phoneNumber )
		{
			foreach ( string digit in lineAccessCodeDigits )
			{
				if ( phoneNumber.StartsWith( digit ) )
				{
					return true;
				}
			}

			return false;
		}
		
		/// <summary>
		/// Strips out the access code from given phone number. Trims off the first
		/// instance of the line access code if found.
		/// </summary>
		/// <param name="phoneNumber"></param>
		/// <param name="lineAccessCode"></param>
		/// <returns></returns>
		private static string stripLineAccessCode( string phoneNumber, string lineAccessCode )
		{
			// get the position of the lac in the string
			int lacPos = phoneNumber.IndexOf( lineAccessCode );
			
			// remove the lac at its position
			return phoneNumber.Remove( lacPos, lineAccessCode.Length );
		}
		
		/// <summary>
		/// Removes at most one code, the first in list order that matches, and returns the number
		/// unchanged if none matches.
		/// </summary>
		private static string stripLineAccessCode( string phoneNumber )
		{
			foreach ( string lineAccessCode in mLineAccessCodes )
			{
				if ( phoneNumber.StartsWith( lineAccessCode ) )
				{
					phoneNumber = stripLineAccessCode( phoneNumber, lineAccessCode );
					break;
				}
			}
			
			return phoneNumber;
		}

		private static bool isLorritorDialDestination( string phoneNumber )
		{
			if ( phoneNumber.Length <= LORRITOR_DIAL_DESTINATION_LEN_MAX && !startsWithLineAccessCodeDigit( phoneNumber ) )
				return true;
		
			return false;
		}

		private static bool isTenDigitNumber( string phoneNumber )
		{
			return phoneNumber.Length == TEN_DIGIT_DIAL_LEN;
		}
		
		/// <summary>
		/// A trailing 1 is stripped first, so both the 10-digit and the 11-digit "1" forms qualify.
		/// </summary>
		private static bool isLocalSeven( string phoneNumber )
		{
			Phone.OutputDebug( "isLocalSeven(" + phoneNumber + ")" );
			// strip out the long distance prefix of 1, just in case there was one
			phoneNumber = stripLongDistancePrefix( phoneNumber );
			return ( phoneNumber.Length == TEN_DIGIT_DIAL_LEN 
				&& startsWithLocalSeven( phoneNumber ) );
		}

		private static bool isLocalSevenWithLac( string phoneNumber )
		{
			Phone.OutputDebug( "isLocalSevenWithLac(" + phoneNumber + ")" );
			phoneNumber = stripLineAccessCode( phoneNumber );
			return isLocalSeven( phoneNumber );
		}

		private static bool isLocalTen( string phoneNumber )
		{
			Phone.OutputDebug( "isLocalTen(" + phoneNumber + ")" );
			// strip out the long distance prefix of 1, just in case there was one
			phoneNumber = stripLongDistancePrefix( phoneNumber );
			return ( phoneNumber.Length == TEN_DIGIT_DIAL_LEN 
				&& startsWithLocalTen( phoneNumber ) );
		}

		private static bool isLocalTenWithLac( string phoneNumber )
		{
			Phone.OutputDebug( "isLocalSevenWithLac(" + phoneNumber + ")" );
			phoneNumber = stripLineAccessCode( phoneNumber );
			return isLocalTen( phoneNumber );
		}

		private static string stripLongDistancePrefix( string phoneNumber )
		{
			Phone.OutputDebug( "stripLongDistancePrefix(" + phoneNumber + ")" );
			if ( phoneNumber.StartsWith( LONG_DISTANCE_PREFIX ) )
			{
				phoneNumber = phoneNumber.Substring( LONG_DISTANCE_PREFIX.Length );
			}
			return phoneNumber;
		}

		private static bool startsWithLocalSeven( string phoneNumber )
		{
			if ( localSevenDigitsList == null )
			{
				Phone.OutputDebug( "startsWithLocalSeven: mLocalSevenDigits is null" );
				return false;
			}

			foreach ( string localSevenDigits in localSevenDigitsList )
			{
				if ( phoneNumber.StartsWith( localSevenDigits )
					|| phoneNumber.StartsWith( LONG_DISTANCE_PREFIX + localSevenDigits ) )
				{
					return true;
				}
			}
			
			return false;
		}

		private static bool startsWithLocalTen( string phoneNumber )
		{
			if ( localTenDigitsList == null )
			{
				Phone.OutputDebug( "startsWithLocalTen: mLocalTenDigits is null" );
				return false;
			}

			foreach ( string localTenDigits in localTenDigitsList )
			{
				if ( phoneNumber.StartsWith( localTenDigits )
					|| phoneNumber.StartsWith( LONG_DISTANCE_PREFIX + localTenDigits ) )
				{
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// This replaces only the code used when no rule overrides it. Emergency and internal calls
		/// still use "0".
		/// </summary>
		public static string DefaultLineAccessCode
		{
			get
			{
				return mDefaultLineAccessCode;
			}
			set
			{
				mDefaultLineAccessCode = value;
			}
		}

		/// <summary>
		/// These lists are returned by reference, and callers configure dialling by adding strings
		/// to them. An entry that is not a string makes the foreach loops throw
		/// InvalidCastException.
		/// </summary>
		public static ArrayList LineAccessCodes
		{
			get { return mLineAccessCodes; }
		}

		public static ArrayList LocalSevenDigitsList
		{
			get { return localSevenDigitsList; }
		}

		public static ArrayList LocalTenDigitsList
		{
			get { return localTenDigitsList; }
		}

		public static ArrayList LorritorLinksList
		{
			get { return lorritorLinksList; }
		}

		public static ArrayList LineAccessCodeDigits
		{
			get { return lineAccessCodeDigits; }
		}

		/// <summary>
		/// This prefix counts as a linked-site number only when LorritorLinksList is not empty.
		/// </summary>
		public static string LocalCabinetNumber
		{
			get { return localCabinetNumber; }
			set { localCabinetNumber = value; }
		}

		private static bool isNonSeparator( char c )
		{
			return ( c >= '0' && c <= '9' 
				|| c == '*' || c == '#' || c == '+' 
				|| c == 'N' || c == ';' || c == ',' 
				|| c == 'F' || c == 'P' );
		}

		// Returns the minimum positive value of a and b,
		// returns	-1	if a<0 and b<0.
		private static int minPositive( int a, int b )
		{
			if ( a >= 0 && b >= 0 )
				return a < b ? a : b;
			else if ( a >= 0 ) 
				return a;
			else if ( b >= 0 ) 
				return b;
			return -1;
		}

		private const char LORRITOR_HASH = '#';
		private const char LORRITOR_PAUSE = 'P';
		private const char LORRITOR_STAR = '*';
		private const char LORRITOR_FLASH = 'F';
		private const char LORRITOR_LAC_DELIM = '@';
		private const char LORRITOR_VM_SPECIAL = '&';
		private const char LORRITOR_HYPHEN = '-';
		private const int MAX_HYPHEN = 4;

		/// <summary>
		/// Returns the index just before the first # P * F , or ;, or the last index if none is
		/// present. For example, "555P1" gives 2, and "P1" gives -1, so the whole string is
		/// post-dial.
		/// </summary>
		private static int indexOfLastNetworkChar( string a )
		{
			int len = a.Length;
			int ihash = a.IndexOf( LORRITOR_HASH );
			int ipause = a.IndexOf( LORRITOR_PAUSE );
			int istar = a.IndexOf( LORRITOR_STAR );
			int iflash = a.IndexOf( LORRITOR_FLASH );
			int icomma = a.IndexOf( PAUSE );
			int iwait = a.IndexOf( WAIT );
			int postDialSeparator = minPositive( ipause, ihash );
			postDialSeparator = minPositive( postDialSeparator, istar );
			postDialSeparator = minPositive( postDialSeparator, iflash );
			postDialSeparator = minPositive( postDialSeparator, icomma );
			postDialSeparator = minPositive( postDialSeparator, iwait );
			if ( postDialSeparator < 0 )
			{
				return len - 1;
			}
			else
			{
				return postDialSeparator - 1;
			}
			
		}

		/// <summary>
		/// Determines whether the number is in the list of special phone numbers
		/// that shouldn't have dialing rules applied to them.
		/// </summary>
		/// <param name="phoneNumber"></param>
		/// <returns></returns>
		private static bool isSpecialNumber( string phoneNumber )
		{
			foreach ( string specialNumber in mSpecialNumbers )
			{
				if (specialNumber == phoneNumber)
				{
					return true;
				}
			}
			return false;
		}

		private static bool isReallyDialable( char c )
		{

			return (c >= '0') && (c <= '9') || (c == '+') || (c == '@');

		}
	
        /// <summary>
        /// A 10-digit number is never a link, even with a matching prefix, so it can still be
        /// treated as local or long distance.
        /// </summary>
        public static bool isLorritorLink(string phoneNumber)
        {

            if (startsWithLorritorLink(phoneNumber) || ( lorritorLinksList.Count != 0 && phoneNumber.StartsWith(localCabinetNumber)) )
            {
                return (phoneNumber.Length != TEN_DIGIT_DIAL_LEN);
            }

            return false;
        }

        
        public static bool startsWithLorritorLink(string phoneNumber)
        {   
            foreach (string lorritorLink in lorritorLinksList)
            {
                if (phoneNumber.StartsWith(lorritorLink))
                {
                    return true;
                }
            }

            return false;
        }
	}

}
