// Stand-in for the ALINE debug-drawing package (namespaces Drawing and ALINE): every drawing call is a no-op.
using System;
using Unity.Mathematics;
using UnityEngine;

namespace Drawing
{
    public static class Draw
    {
        public static CommandBuilder ingame => default;
    }

    public struct CommandBuilder
    {
        public CommandBuilder2D xy => default;
        public void Label2D(float3 position, string text, float sizeInPixels, LabelAlignment alignment) { }
    }

    public struct CommandBuilder2D
    {
        public void Line(Vector3 a, Vector3 b, Color color) { }
        public void Circle(Vector3 center, float radius, Color color) { }
        public ScopeLineWidth WithLineWidth(float pixels) => default;
    }

    /// <summary>The scope a line width applies in; ending it restores nothing, since nothing is drawn.</summary>
    public struct ScopeLineWidth : IDisposable
    {
        public void Dispose() { }
    }

    public struct LabelAlignment
    {
        public static LabelAlignment Center => default;
    }
}

namespace ALINE
{
    /// <summary>Files import ALINE's older namespace without using anything from it.</summary>
    internal static class NamespaceHolder
    {
    }
}
