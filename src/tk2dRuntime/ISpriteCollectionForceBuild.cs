/*
 * Declares two members: a bool check taking a tk2dSpriteCollectionData, and a parameterless
 * ForceBuild.
 */
using UnityEngine;

namespace tk2dRuntime
{
    /// <summary>
    /// 精灵集合强制构建
    /// </summary>
    public interface ISpriteCollectionForceBuild
    {
        bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
        void ForceBuild();
    }
}
