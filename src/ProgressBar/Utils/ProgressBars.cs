/*
 * Support types for a progress bar: a parameterless completion event, a min and max width pair,
 * and a value with a fixed maximum that reports itself raw, truncated, normalized or as a percent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using ProgressBar.Utils;

namespace ProgressBar.Utils
{
    [System.Serializable]
    public class OnCompleteEvent : UnityEngine.Events.UnityEvent
    {
    }

    public class FillerProperty
    {
        public float MaxWidth;
        public float MinWidth;

        public FillerProperty(float Min, float Max)
        {
            MinWidth = Min;
            MaxWidth = Max;
        }
    }


    public class ProgressValue
    {
       private  float m_Value;
        private float m_MaxValue;

        public ProgressValue(float value, float MaxValue)
        {
            m_Value = value;
            m_MaxValue = MaxValue;
        }

        public void Set(float newValue)
        {
            m_Value = newValue;
        }

        public float AsFloat
        {
            get
            {
                return m_Value;
            }
        }

        public int AsInt
        {
            get
            {
                return (int)m_Value;
            }
        }

        public float Normalized
        {
            get
            {
                // The result is not clamped, so value 150 of max 100 gives 1.5, and a max of 0
                // yields infinity or NaN instead of throwing.
                return m_Value / m_MaxValue;
            }
        }


        public float PercentAsFloat
        {
            get
            {
                return (this.Normalized * 100);
            }
        }

        public float PercentAsInt
        {
            get
            {
                // The percent is truncated toward zero but returned as a float, so 42.7 percent
                // reads 42.
                return (int) this.PercentAsFloat;
            }
        }
    }

}
