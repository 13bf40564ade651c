/*
 * A card-hand strip that fills its template container with one CardElement per CardInstance from
 * the deck's current hand.
 */
using DefaultNamespace.Cards;
using UnityEngine.UIElements;

// ReSharper disable once CheckNamespace

[UxmlElement]
public partial class HandElement : BaseVisualElement
{
    public HandElement() : base("Hand/HandElement")
    {
        
    }

    public void RebindHand()
    {
        // Rebuilds the list from Deck.Instance.Hand each time it is called.
        this.GenericListRender<CardInstance, CardElement>(container, Deck.Instance.Hand);
    }
}
