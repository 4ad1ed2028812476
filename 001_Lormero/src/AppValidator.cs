/*
 * Decides once per install whether the app is a genuine build and caches the verdict in
 * PlayerPrefs under the Genuine key. On the first read of IsAppValid with no stored key,
 * EvaluateAppGenuineness runs four checks, logs each one, builds a report for analytics and stores
 * the verdict as 0 or 1. Reads then load that stored integer into a nullable field, so PlayerPrefs
 * is read at most once per instance.
 */
using System;
using UnityEngine;

public class AppValidator
{
    public const string PLAYER_PREFS_GENUINE_KEY = "Genuine";
    private const string VALID_INSTALLER = "com.android.vending";
    private const string VALID_APP_ID = "com.lormero.games.rocket.star.inc.idle.space.factory.tycoon";
    
    public bool IsAppValid
    {
        get
        {
            // The key is absent only before the first evaluation. Once it is written, later
            // sessions skip every check and reuse the stored verdict.
            if (!PlayerPrefs.HasKey(PLAYER_PREFS_GENUINE_KEY))
            {
                EvaluateAppGenuineness();
            }

            // Cached per instance. Convert.ToBoolean maps 0 to false and any other integer to
            // true.
            if (!isValid.HasValue)
            {
                isValid = Convert.ToBoolean(PlayerPrefs.GetInt(PLAYER_PREFS_GENUINE_KEY));
            }

            return isValid.Value;
        }   
    }

    private void EvaluateAppGenuineness()
    {
        var unityGenuineResult = IsUnityGenuineCheckValid(out var isCheckAvailable);
        var applicationIdValidResult = IsApplicationIdentifierValid(out var appId);
        var installModeValidResult = IsInstallModeValid(out var installMode);
        var installerValidResult = IsInstallerNameValid(out var installerName);
        
        // Only the Unity genuine check decides the verdict. The application id, install mode and
        // installer results feed the log lines below and do not change it.
        var finalResult = unityGenuineResult;

        validationReport = new ValidationReport(
            isCheckAvailable,
            unityGenuineResult,
            appId,
            installMode,
            installerName,
            finalResult
        );
        
        Debug.Log($"isCheckAvailable: {isCheckAvailable} isValid: {unityGenuineResult}");
        Debug.Log($"appId: {appId} isValid: {applicationIdValidResult}");
        Debug.Log($"installMode: {installMode} isValid: {installModeValidResult}");
        Debug.Log($"installerName: {installerName} isValid: {installerValidResult}");
        Debug.Log($"isValid: {finalResult}");

        // Stored as 1 or 0 because PlayerPrefs has no boolean type.
        PlayerPrefs.SetInt(PLAYER_PREFS_GENUINE_KEY, Convert.ToInt32(finalResult));
    }

    private bool IsUnityGenuineCheckValid(out bool isCheckAvailable)
    {
        // When the platform cannot run the genuine check, the result stays true, so an unavailable
        // check never marks the app as not genuine.
        var unityGenuineResult = true;
        isCheckAvailable = Application.genuineCheckAvailable;
        
        if (isCheckAvailable)
        {
            unityGenuineResult = Application.genuine;
        }

        return unityGenuineResult;
    }

    private bool IsInstallModeValid(out ApplicationInstallMode installMode)
    {
        var installModeResult = true;
        
        installMode = Application.installMode;
        // Only Store yields true. Every other listed mode yields false, and any unlisted mode
        // keeps the initial true.
        switch (installMode)
        {
            case ApplicationInstallMode.Unknown:
            case ApplicationInstallMode.Editor:
            case ApplicationInstallMode.DeveloperBuild:
            case ApplicationInstallMode.Adhoc:
            case ApplicationInstallMode.Enterprise:
                installModeResult = false;
                break;
            case ApplicationInstallMode.Store:
                installModeResult = true;
                break;
        }

        return installModeResult;
    }

    private bool IsInstallerNameValid(out string installerName)
    {
        installerName = Application.installerName;

        return installerName == VALID_INSTALLER;
    }

    private bool IsApplicationIdentifierValid(out string applicationId)
    {
        applicationId = Application.identifier;

        return applicationId == VALID_APP_ID;
    }
    
    public void SendValidationReport()
    {
        // validationReport is set only by EvaluateAppGenuineness, so in sessions that reuse the
        // cached verdict this sends nothing.
        validationReport?.ReportAnalytics();
    }

    private ValidationReport validationReport;
    private bool? isValid;

    /// <summary>
    /// Immutable snapshot of one evaluation's inputs and verdict, so the analytics call can happen
    /// later than the evaluation itself.
    /// </summary>
    private class ValidationReport
    {
        private readonly bool isCheckAvailable;
        private readonly bool unityGenuineResult;
        private readonly string appId;
        private readonly ApplicationInstallMode installMode;
        private readonly string installerName;
        private readonly bool isValid;
        
        public ValidationReport(
            bool isCheckAvailable,
            bool unityGenuineResult,
            string appId,
            ApplicationInstallMode installMode,
            string installerName,
            bool isValid
            )
        {
            this.isCheckAvailable = isCheckAvailable;
            this.unityGenuineResult = unityGenuineResult;
            this.appId = appId;
            this.installMode = installMode;
            this.installerName = installerName;
            this.isValid = isValid;
        }
        
        public void ReportAnalytics()
        {
            AnalyticsManager.Instance.GenuineCheck(isCheckAvailable, unityGenuineResult, appId, installMode, installerName, isValid);
        }
    }
}
