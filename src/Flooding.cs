using VallezaFramework;
using UnityEngine;

/// <summary>
/// The flooding scenario window that DeviceRun opens; its Return goes back to DeviceRun.
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class Flooding : ScenarioWindow
{
}
