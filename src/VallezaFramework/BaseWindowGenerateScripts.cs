using UnityEngine;

namespace VallezaFramework
{
    /// <summary>
    /// The component of the editor's script generator, which writes a window's fields and bindings.
    /// It does nothing at run time.
    /// </summary>
    public class BaseWindowGenerateScripts : MonoBehaviour
    {
    }
}
