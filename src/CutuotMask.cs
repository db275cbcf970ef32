/*
 * An Image that renders with a fresh material copy whose stencil test is NotEqual, so it draws
 * where a normal mask would not.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutuotMask : Image
{
    public override Material materialForRendering
    {
        get
        {
            Material mat = new Material(base.materialForRendering);
            mat.SetInt("_StencilComp", (int)UnityEngine.Rendering.CompareFunction.NotEqual);
            return mat;
        }
    }

    
}
