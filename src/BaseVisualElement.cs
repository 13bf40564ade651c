using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Abstract UI element that all individual instance elements should inherit from
/// </summary>
public abstract class BaseVisualElement<T> : BaseVisualElement
{
    protected T item;

    public BaseVisualElement()
    {
    }

    public BaseVisualElement(string basePath) : base(basePath)
    {
    }

    /// <summary>
    /// Listeners of the previous item are unassigned before it is replaced. The first call skips
    /// this because item is still null. Rebind runs only after the new item is set.
    /// </summary>
    public void SetData(T item)
    {
        if (this.item is not null)
        {
            UnassignListeners();
        }

        this.item = item;
        Rebind();
    }

    protected virtual void Rebind()
    {
    }
}

/// <summary>
/// Base element to extend off of
/// </summary>
public abstract class BaseVisualElement : VisualElement
{
    public VisualElement container { get; set; }

    public BaseVisualElement()
    {
    }

    /// <summary>
    /// The template loads from Resources at "UI/{basePath}"; for example, "Card/CardElement" becomes
    /// "UI/Card/CardElement". A failure is only logged and container stays null, so later Q calls
    /// on it throw.
    /// </summary>
    public BaseVisualElement(string basePath)
    {
        RegisterCallback<DetachFromPanelEvent>(OnDetachedFromPanel);
        try
        {
            var template = Resources.Load<VisualTreeAsset>($"UI/{basePath}").Instantiate();
            container = template.Q("Container");
            Add(container);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            Debug.LogError($"Path was: {basePath}");
        }
    }

    /// <summary>
    /// The handler unregisters itself, so a second detach no longer calls UnassignListeners.
    /// </summary>
    protected void OnDetachedFromPanel(DetachFromPanelEvent evt)
    {
        UnassignListeners();
        UnregisterCallback<DetachFromPanelEvent>(OnDetachedFromPanel);
    }

    protected virtual void UnassignListeners()
    {
    }

    /// <summary>
    /// Each call clears the list and recreates every element. TEl needs a public parameterless
    /// constructor for Activator.
    /// </summary>
    protected void GenericListRender<TItem, TEl>(VisualElement listElement, ICollection<TItem> list)
        where TEl : BaseVisualElement<TItem>
    {
        listElement.Clear();
        foreach (var item in list)
        {
            var el = Activator.CreateInstance(typeof(TEl)) as TEl;
            el.SetData(item);
            listElement.Add(el);
        }
    }
}
