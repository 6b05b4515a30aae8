/*
 * Static wrappers that each trigger one named key action through LorritorKeys.DoKeyPress. The two
 * methods that take a department first look up the base code for their name with GetKeyPressCode.
 * They then append the department and a '~' and send the result with DoKeyPressCode.
 */
using Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.CoreServices.ElroZo.Tapi.Keys
{
	public class LorritorKeysCommands
	{
		public static void OverheadPage()			
		{
			LorritorKeys.DoKeyPress("OverheadPage");
		}
		public static void DayNight()				
		{
			LorritorKeys.DoKeyPress("DayNight");
		}
		public static void ServiceObserve()			
		{
			LorritorKeys.DoKeyPress("ServiceObserve");
		}
		public static void AgentLogonOff(string dept)
		{
			string codetoSend;
			// When the lookup returns false nothing is sent; a code "X" with department "12" is
			// sent as "X12~".
			if(LorritorKeys.GetKeyPressCode("AgentLogonOff",out codetoSend))
			{
				LorritorKeys.DoKeyPressCode(codetoSend+dept+'~');
			}
		}
		public static void AcdWrap()				
		{
			LorritorKeys.DoKeyPress("AcdWrap");
		}
		public static void AcdAdmin(string dept)		
		{
			string codetoSend;
			if(LorritorKeys.GetKeyPressCode("AcdAdmin",out codetoSend))
			{
				LorritorKeys.DoKeyPressCode(codetoSend+dept+'~');
			}
		}		
		public static void Headset()				
		{
			LorritorKeys.DoKeyPress("Headset");
		}
		public static void CallFwdNA()				
		{
			LorritorKeys.DoKeyPress("CallFwdNA");
		}
		public static void CallFwd()				
		{
			LorritorKeys.DoKeyPress("CallFwd");
		}
		public static void MessageMon()				
		{
			LorritorKeys.DoKeyPress("MessageMon");
		}
		public static void BackAnnounce()			
		{
			LorritorKeys.DoKeyPress("BackAnnounce");
		}
		public static void PersonalGreeting1()		
		{
			LorritorKeys.DoKeyPress("PersonalGreeting1");
		}
		public static void PersonalGreeting2()		
		{
			LorritorKeys.DoKeyPress("PersonalGreeting2");
		}
		public static void PersonalGreeting3()		
		{
			LorritorKeys.DoKeyPress("PersonalGreeting3");
		}
		public static void CallerID()				
		{
			LorritorKeys.DoKeyPress("CallerID");
		}
		public static void VirtualAnswer1()			
		{
			LorritorKeys.DoKeyPress("VirtualAnswer1");
		}
		public static void VirtualAnswer2()			
		{
			LorritorKeys.DoKeyPress("VirtualAnswer2");
		}
		public static void QuickPage()				
		{
			LorritorKeys.DoKeyPress("QuickPage");
		}
		public static void OverrideRing()			
		{
			LorritorKeys.DoKeyPress("OverrideRing");
		}
		public static void DoorUnlock()				
		{
			LorritorKeys.DoKeyPress("DoorUnlock");
		}
		public static void QuickSwitch()				
		{
			// The name looked up is "QuickSwitchKey", not the method's own name.
			LorritorKeys.DoKeyPress("QuickSwitchKey");
		}
		public static void Privacy()					
		{
			LorritorKeys.DoKeyPress("Privacy");
		}
	}
}
