/*
 * Turns left and right presses on a card element into selection changes. A press captures the
 * pointer and marks the manipulator active until the matching release; while it is active, further
 * presses are swallowed. A left press toggles Selected, either adding the card's effects and
 * caching what AddEffect returns, or removing those cached effects. A right press toggles
 * Discarded. Each handled press refreshes the funds display and the card's selection view, then
 * plays a click sound.
 */
using DefaultNamespace;
using DefaultNamespace.Sound;
using UnityEngine.UIElements;

public class CardManipulator : PointerManipulator
{
    protected bool m_Active;
    protected bool m_IsOver;
    private CardElement el;
    int m_PointerId;

    CardManipulator()
    {
        // -1 marks that no pointer is captured.
        m_PointerId = -1;
        activators.Add(new ManipulatorActivationFilter { button = MouseButton.LeftMouse });
        activators.Add(new ManipulatorActivationFilter { button = MouseButton.RightMouse });
        m_Active = false;
        m_IsOver = false;
    }
    /// <summary>
    /// Chains to the private constructor so both mouse buttons are registered as activators.
    /// </summary>
    public CardManipulator(CardElement el) : this()
    {
        this.el = el;
    }

    protected override void RegisterCallbacksOnTarget()
    {
        target.RegisterCallback<ClickEvent>(OnClick);
        target.RegisterCallback<PointerOverEvent>(OnPointerOver);
        target.RegisterCallback<PointerOutEvent>(OnPointerOut);
        target.RegisterCallback<PointerDownEvent>(OnPointerDown);
        target.RegisterCallback<PointerUpEvent>(OnPointerUp);
    }

    protected override void UnregisterCallbacksFromTarget()
    {
        target.UnregisterCallback<ClickEvent>(OnClick);
        target.UnregisterCallback<PointerOverEvent>(OnPointerOver);
        target.UnregisterCallback<PointerOutEvent>(OnPointerOut);
        target.UnregisterCallback<PointerDownEvent>(OnPointerDown);
        target.UnregisterCallback<PointerUpEvent>(OnPointerUp);
    }

    protected void OnClick(ClickEvent e)
    {
        // Clicks are consumed so they never reach parent elements; the selection work happens on
        // pointer down.
        e.StopPropagation();
    }


    protected void OnPointerOver(PointerOverEvent e)
    {
        if (!m_IsOver)
            m_IsOver = true;

        e.StopPropagation();
    }

    protected void OnPointerOut(PointerOutEvent e)
    {
        if (m_IsOver)
            m_IsOver = false;

        e.StopPropagation();
    }

    protected void OnPointerDown(PointerDownEvent e)
    {
        // A second press while a pointer is captured is swallowed entirely, including by other
        // handlers on this same element.
        if (m_Active)
        {
            e.StopImmediatePropagation();
            return;
        }

        if (CanStartManipulation(e))
        {
            m_PointerId = e.pointerId;

            m_Active = true;

            // Capturing sends the later pointer-up to this element even if the pointer has left it
            // by then.
            target.CapturePointer(m_PointerId);


            // Left control button toggles selection
            if (e.button == (int)MouseButton.LeftMouse) {

                // is card currently selected?
                if (el.Card.SelectionState == CardSelectionState.Selected)
                {
                    // card was currently selected, unselecting => revert effect
                    foreach (var activeEffect in el.ActiveEffectCache)
                    {
                        EffectManager.Instance.RemoveEffect(activeEffect);
                    }
                    el.ActiveEffectCache.Clear();
                    el.Card.SelectionState = CardSelectionState.Neutral;
                }
                else
                {
                    // card was currently neutral: adding effect
                    foreach (var effect in el.Card.data.Effects)
                    {
                        // A Discarded card also reaches this branch, so a left press selects it
                        // directly and adds its effects. Each AddEffect result is cached so that
                        // unselecting or refunding removes exactly those effects.
                        el.ActiveEffectCache.Add(EffectManager.Instance.AddEffect(effect));
                    }

                    el.Card.SelectionState = CardSelectionState.Selected;
                }

                // Update fundsEl to show the current sum that gets paid
                HUDController.Instance.fundsEl.Update();
            }

            // Right control button sets a card to be discarded
            if (e.button == (int)MouseButton.RightMouse) {
                // The right button toggles Discarded. Any state other than Discarded, including
                // Selected, becomes Discarded; a Selected card's effects are reverted first.
                if (el.Card.SelectionState == CardSelectionState.Discarded)
                {
                    // Undiscarding adds no effects; the card only returns to Neutral.
                    el.Card.SelectionState = CardSelectionState.Neutral;
                }
                else
                {
                    foreach (var activeEffect in el.ActiveEffectCache)
                    {
                        EffectManager.Instance.RemoveEffect(activeEffect);
                    }
                    el.ActiveEffectCache.Clear();
                    el.Card.SelectionState = CardSelectionState.Discarded;
                }

                // Update fundsEl to show the current sum that gets paid
                HUDController.Instance.fundsEl.Update();
            }

            // Runs after both button branches so the element redraws from the final selection
            // state.
            el.UpdateSelectionState();

            SfxManager.Instance.PlaySfx(SfxBankType.ClickOnCard);
        }

        e.StopPropagation();
    }


    protected void OnPointerUp(PointerUpEvent e)
    {
        // A release is ignored unless it ends the press this manipulator captured, so the active
        // flag and the capture stay set until then.
        if (!m_Active || !target.HasPointerCapture(m_PointerId) || !CanStopManipulation(e))
            return;

        m_Active = false;

        target.ReleasePointer(m_PointerId);
        // Resetting to -1 lets the next press start a fresh capture.
        m_PointerId = -1;

        e.StopPropagation();
    }
}
