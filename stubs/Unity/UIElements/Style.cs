// A stand-in for Unity's UI Toolkit inline styles and their value types.
using System;
using System.Collections.Generic;

namespace UnityEngine.UIElements
{
    /// <summary>
    /// Unity's style values also carry a StyleKeyword telling whether an inline value is set; these
    /// stubs hold only the value, so a style never set reads as its field's default.
    /// </summary>
    public class InlineStyle
    {
        public StyleBackground backgroundImage;
        public StyleColor color;
        public StyleColor backgroundColor;
        /// <summary>
        /// Starts at 1, so an element never given an opacity is treated as opaque by Screen.Render,
        /// which only notes an opacity under 1.
        /// </summary>
        public StyleFloat opacity = 1f;
        public StyleFloat flexGrow;
        public StyleEnum<DisplayStyle> display;
        public StyleEnum<Visibility> visibility;
        public StyleEnum<FlexDirection> flexDirection;
        public StyleEnum<TextAnchor> unityTextAlign;
        public StyleLength top;
        public StyleLength width;
        public StyleLength height;
        public StyleLength fontSize;
        public StyleScale scale;
        public StyleTransformOrigin transformOrigin;
        public StyleList<TimeValue> transitionDuration;
    }

    public enum DisplayStyle
    {
        Flex,
        None
    }

    public enum Visibility
    {
        Visible,
        Hidden
    }

    public enum FlexDirection
    {
        Column,
        ColumnReverse,
        Row,
        RowReverse
    }

    public enum LengthUnit
    {
        Pixel,
        Percent
    }

    public enum TimeUnit
    {
        Second,
        Millisecond
    }

    public struct StyleEnum<T> where T : struct, Enum
    {
        public T value;
        public StyleEnum(T value) => this.value = value;
        public static implicit operator StyleEnum<T>(T value) => new(value);
    }

    public struct StyleFloat
    {
        public float value;
        public StyleFloat(float value) => this.value = value;
        public static implicit operator StyleFloat(float value) => new(value);
    }

    public struct Length
    {
        public float value;
        public LengthUnit unit;

        public Length(float value, LengthUnit unit = LengthUnit.Pixel)
        {
            this.value = value;
            this.unit = unit;
        }
    }

    public struct StyleLength
    {
        public Length value;
        public StyleLength(Length value) => this.value = value;
        public static implicit operator StyleLength(Length value) => new(value);
        public static implicit operator StyleLength(float value) => new(new Length(value));
    }

    public struct StyleColor
    {
        public Color value;
        public StyleColor(Color value) => this.value = value;
        public static implicit operator StyleColor(Color value) => new(value);
    }

    public struct StyleBackground
    {
        public Texture2D value;
        public StyleBackground(Texture2D value) => this.value = value;
    }

    public struct Scale
    {
        public Vector3 value;
        public Scale(Vector3 value) => this.value = value;
    }

    public struct StyleScale
    {
        public Scale value;
        public static implicit operator StyleScale(Scale value) => new() { value = value };
    }

    public struct TransformOrigin
    {
        public Length x;
        public Length y;

        public TransformOrigin(Length x, Length y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct StyleTransformOrigin
    {
        public TransformOrigin value;
        public static implicit operator StyleTransformOrigin(TransformOrigin value) => new() { value = value };
    }

    public struct TimeValue
    {
        public float value;
        public TimeUnit unit;

        public TimeValue(float value, TimeUnit unit)
        {
            this.value = value;
            this.unit = unit;
        }
    }

    public struct StyleList<T>
    {
        public List<T> value;
        public StyleList(List<T> value) => this.value = value;
    }
}
