/*
 * Exposes one static method per dial pad key, the digits zero to nine plus Pound and Splat, and
 * each one only passes that key's fixed name to LorritorKeys.DoKeyPress. No state is kept, so the
 * methods can be called in any order.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.Keys
{
   public class LorritorKeysDialPad
    {
       public static void Pound()
       {
           // Keys are named by spelled-out words such as "Pound" and "One", not by the characters
           // '#' or '1'.
           LorritorKeys.DoKeyPress("Pound");
       }

       public static void Splat()
       {
           LorritorKeys.DoKeyPress("Splat");
       }

       public static void One()
       {
           LorritorKeys.DoKeyPress("One");
       }

       public static void Two()
       {
           LorritorKeys.DoKeyPress("Two");
       }

       public static void Three()
       {
           LorritorKeys.DoKeyPress("Three");
       }

       public static void Four()
       {
           LorritorKeys.DoKeyPress("Four");
       }

       public static void Five()
       {
           LorritorKeys.DoKeyPress("Five");
       }

       public static void Six()
       {
           LorritorKeys.DoKeyPress("Six");
       }

       public static void Seven()
       {
           LorritorKeys.DoKeyPress("Seven");
       }

       public static void Eight()
       {
           LorritorKeys.DoKeyPress("Eight");
       }

       public static void Nine()
       {
           LorritorKeys.DoKeyPress("Nine");
       }

       public static void Zero()
       {
           LorritorKeys.DoKeyPress("Zero");
       }
    }
}
