/*
 * Adds nothing to ButtonLocalSkinSuite, only a distinct type name for the simple button.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    public class SimpleButtonLocalSkinSuite: ButtonLocalSkinSuite
    {

    }
}
