using VallezaFramework;
using UnityEngine;

/// <summary>
/// The leakage scenario window that DeviceRun opens; its Return goes back to DeviceRun.
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Leakage : ScenarioWindow
{
}
