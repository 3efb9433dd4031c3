/*
 * Empty property attribute with no fields; it only marks a serialized field.
 */
using UnityEngine;

namespace Spine.Unity
{
    public class SpineAtlasRegion : PropertyAttribute
    {
    }
}
