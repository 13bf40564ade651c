/*
 * A UI Toolkit meter that shows a count against a maximum, both as floored numbers and as a
 * coloured bar scaled to count divided by max. The constructor loads a UXML template from
 * Resources and caches its Inner, Background, Icon, Count and MaxCount children. Setting Colour,
 * BackgroundColour, Count or MaxCount calls UpdateValue, which rewrites the labels and then
 * re-runs FillBar. FillDirection and the two FillStart properties only take effect the next time
 * FillBar runs.
 */
using System;
using System.Collections.Generic;
using Unity.Properties;
using UnityEngine;
using UnityEngine.UIElements;

// ReSharper disable once CheckNamespace

[UxmlElement]
public partial class CountMeterElement: VisualElement
{

    [CreateProperty, UxmlAttribute]
	public Color Colour
	{
		get => _colour;
		set
		{
			_colour = value;
			UpdateValue();
		}
	}
	private Color _colour = new Color(0f, 0.35f, 0.75f, 1f);

	[CreateProperty, UxmlAttribute]
	public Color BackgroundColour
	{
		get => _backgroundColour;
		set
		{
			_backgroundColour = value;
			UpdateValue();
		}
	}
	private Color _backgroundColour = new Color(0f, 0f, 0f, 1f);

	[CreateProperty, UxmlAttribute]
	public float Count
	{
		get => _count;
		set
		{
			_count = value;
			UpdateValue();
		}
	}
	private float _count = 1;
	
	[CreateProperty, UxmlAttribute]
	public float MaxCount
	{
		get => _maxCount;
		set
		{
			_maxCount = value;
			UpdateValue();
		}
	}
private float _maxCount = 1;

	[CreateProperty, UxmlAttribute]
	public float TransitionDuration
	{
		get => _transitionDuration;
		set
		{
			_transitionDuration = value;
			// Changes only the transition time on the inner bar; it does not redraw. An example
			// value of 0.4 becomes a single 0.4-second entry in the transition-duration list.
			_innerEl.style.transitionDuration = new StyleList<TimeValue>(new List<TimeValue> { new TimeValue(TransitionDuration, TimeUnit.Second) });
		}
	}
	private float _transitionDuration = 0.4f;
	
	VisualElement _innerEl;
	VisualElement _backgroundEl;
	
	[CreateProperty, UxmlAttribute]
	public Texture2D Icon
	{
		get => _icon;
		set
		{
			_icon = value;
			_iconEl.style.backgroundImage = new StyleBackground(value);
		}
	}
	private Texture2D _icon = default;
	VisualElement _iconEl;

	[UxmlAttribute] public FillDirectionType FillDirection { get; set; }

	[UxmlAttribute] public FillStartVerticalType FillStartVertical { get; set; }
	[UxmlAttribute] public FillStartHorizontalType FillStartHorizontal { get; set; }

	Label _countLabel;
	Label _maxCountLabel;

	public CountMeterElement()
	{
		// The template path is resolved under a Resources folder, and the instantiated tree
		// becomes this element's only child.
		VisualElement containerEl = Resources.Load<VisualTreeAsset>("UI/Generic/CountMeterElement").Instantiate();
		containerEl.style.flexGrow = 1;
		_innerEl = containerEl.Q<VisualElement>("Inner");
		_backgroundEl = containerEl.Q<VisualElement>("Background");

		//find child 
		_iconEl = containerEl.Q<VisualElement>("Icon");
		_countLabel = containerEl.Q<Label>("Count");
		_maxCountLabel = containerEl.Q<Label>("MaxCount");
		
		Add(containerEl);
		// Draws the bar once with the default values, so a fresh meter shows count 1 of max 1,
		// which is a full bar.
		FillBar();
	}
	
	// Update the % fill value
	public void UpdateValue()
	{
		UpdateCount();
		FillBar();
	}

	private void UpdateCount()
	{
		if (_countLabel == null || _maxCountLabel == null)
			return;

		// Both labels show whole numbers rounded down, so a count of 2.7 with max 5 reads "2" and
		// "/5".
		_countLabel.text = Mathf.FloorToInt(_count).ToString();
		_maxCountLabel.text = "/" + Mathf.FloorToInt(_maxCount).ToString();
	}

	private void FillBar()
	{
		// Returns early when the template had no element named Inner, for example while the
		// constructor is still running.
		if (_innerEl == null)
			return;

		_innerEl.style.backgroundColor = Colour;
		_backgroundEl.style.backgroundColor = BackgroundColour;

		// Guards against dividing by zero: a max of 0 shows an empty bar. A count of 3 with max 4
		// gives 0.75.
		float fraction = _maxCount == 0 ? 0 : (_count / _maxCount);

		switch (FillDirection)
		{
			case FillDirectionType.Horizontal:
				_backgroundEl.style.flexDirection = FlexDirection.Column;
				// The bar is shrunk with scale rather than resized, so layout is untouched and the
				// transition on the inner element can animate it.
				_innerEl.style.scale = new Scale(new Vector3(fraction, 1f, 1f));
				break;
			case FillDirectionType.Vertical:
				_backgroundEl.style.flexDirection = FlexDirection.Row;
				_innerEl.style.scale = new Scale(new Vector3(1f, fraction, 1f));
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}

		// Each enum's integer value times 50 picks a percentage origin: Left/Top give 0%, Middle
		// gives 50% and Right/Bottom give 100%. The bar stays anchored at that edge as it scales.
		float originX = 50 * (int)FillStartHorizontal;
		float originY = 50 * (int)FillStartVertical;
		_innerEl.style.transformOrigin = new TransformOrigin(new Length(originX, LengthUnit.Percent), new Length(originY, LengthUnit.Percent));
	}

	public enum FillDirectionType
	{
		Horizontal,
		Vertical
	}

	public enum FillStartVerticalType
	{
		Top,
		Middle,
		Bottom
	}

	public enum FillStartHorizontalType
	{
		Left,
		Middle,
		Right
	}
}
