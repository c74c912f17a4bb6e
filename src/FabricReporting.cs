/*
 * Records a named error and its reason in Crashlytics, with the current stack trace.
 */
using UnityEngine;
using Fabric.Crashlytics;

public class FabricReporting : MonoBehaviour {

    public static void ReportarError ( string name, string reason ) {
        Crashlytics.RecordCustomException( name, reason, StackTraceUtility.ExtractStackTrace() );
    }

}
