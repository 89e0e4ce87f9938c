// Stand-in for UnityEngine.ParticleSystem and its renderer: the modules' settings and the playing state kept as set; no particle is simulated.
namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    public sealed class ParticleSystem : Component
    {
        MinMaxGradient m_StartColor = Color.white;
        MinMaxCurve m_StartSize = 1f;
        Sprite m_ShapeSprite;

        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule(this);
        public ShapeModule shape => new ShapeModule(this);

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => isPlaying = false;

        /// <summary>A view of the system's main settings: setting a value on a copy sets it on the system, as in Unity.</summary>
        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) => m_System = system;
            public MinMaxGradient startColor { get => m_System.m_StartColor; set => m_System.m_StartColor = value; }
            public MinMaxCurve startSize { get => m_System.m_StartSize; set => m_System.m_StartSize = value; }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem m_System;
            internal ShapeModule(ParticleSystem system) => m_System = system;
            public Sprite sprite { get => m_System.m_ShapeSprite; set => m_System.m_ShapeSprite = value; }
        }

        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public MinMaxCurve(float constant) => this.constant = constant;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public Color color { get; set; }
            public MinMaxGradient(Color color) => this.color = color;
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
