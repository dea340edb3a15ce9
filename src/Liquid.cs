using VallezaFramework;
using UnityEngine;

/// <summary>
/// The foam liquid scenario window that DeviceRun opens; its Return goes back to DeviceRun.
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Liquid : ScenarioWindow
{
}
