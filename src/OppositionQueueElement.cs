/*
 * Shows the opposition queue as a list of action elements, rebuilt from the queue singleton on
 * every Update.
 */
using System;
using System.Collections.Generic;
using DefaultNamespace.Opposition;
using UnityEngine.UIElements;

[UxmlElement]
/// <summary>
/// Element that renders the list of queued opposition cards
/// </summary>
public class OppositionQueueElement : BaseVisualElement
{
    private readonly VisualElement _queue;

    public OppositionQueueElement() : base("OppositionQueue/OppositionQueueElement")
    {
        _queue = container.Q("Queue");
    }

    public void Update()
    {
        // Each call clears the list and creates one OppositionActionElement per queued card, so
        // earlier elements are dropped.
        GenericListRender<OppositionQueueCard, OppositionActionElement>(
            _queue, OppositionQueue.Instance.Cards
        );
    }

    [Serializable]
    public new class UxmlSerializedData : VisualElement.UxmlSerializedData
    {
        public override object CreateInstance() => new OppositionQueueElement();
    }
}
