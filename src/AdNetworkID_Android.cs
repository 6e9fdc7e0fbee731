/*
 * Stores the text for a feedback email and hands it to a Java email activity through Unity's
 * Android bridge.
 */
using UnityEngine;

public class AdNetworkID_Android
{
	public static string PACKAGE_NAME = "com.dravatro.mickos.adventure.voyage";
		
	public static string EMAIL_SUBJECT = "Micko's Adventure Voyage";
	public static string EMAIL_VERSION = "1 , 1.0";
	public static string EMAIL_ID="feedback@studio.example";
	
	public AdNetworkID_Android()
	{
	}

	public static void SendFeedbackMail()
	{
		AndroidJavaObject leader;
		AndroidJavaClass jc = new AndroidJavaClass( "com.oas.emailcompose.EmailActivity" );
		// Gets the Java object returned by the class's static instance method; sendEmail is then
		// called on it with subject, package name, version and address, in that order.
		leader = jc.CallStatic<AndroidJavaObject>( "instance" );
		
		leader.Call( "sendEmail" ,EMAIL_SUBJECT,PACKAGE_NAME,EMAIL_VERSION,EMAIL_ID);
	}
}
