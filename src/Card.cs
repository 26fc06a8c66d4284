/*
 * Cards are draggable 2D objects that stack into piles kept as a chain, where each card links to
 * at most one parent and one child and children are parented to their parent's socket transform.
 * Mouse events pick a card up through the shared PlayerCursor, Update makes it follow the pointer,
 * and release stacks it onto the card under the pointer or leaves it loose. Each time a pile
 * changes, its top card collects the chain from top to bottom and hands it to its Crafting. When
 * TimeManager raises day or night start, a card flips to its other side with a rotation coroutine,
 * or is destroyed if it has none. Health death also destroys the card.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Card : MonoBehaviour
{

    [SerializeField] public Health _health;
    [SerializeField] protected CardVizualizer _vizualizer;
    [SerializeField] protected Crafting _crafting;
    [SerializeField] protected CardInfo _info;
    [SerializeField] protected Collider2D _collider;
    [SerializeField] protected Rigidbody2D _rigidbody2D;
    [SerializeField] protected Transform _childSocket;
    /// <summary>
    /// Pile links: a top card has no parent and a last card has no child. SetChild and SetAsParent
    /// keep them in step with transform parenting.
    /// </summary>
    protected Card _parentCard;
    protected Card _childCard;

    protected bool IsDisabled = false;

    /// <summary>
    /// Loose cards that are highlighted or held sit at world z of -100, and at 0 otherwise.
    /// </summary>
    public const int MAX_CURSOR_FRONT_LAYER = 100;
    protected virtual void Awake()
    {
        // Both _health and _vizualizer must be assigned before Awake runs, or these subscriptions
        // throw.
        _health.OnHealthChange.AddListener(_vizualizer.UpdateHealth);
        _health.OnDeath.AddListener(OnDeath);
    }

    protected virtual void Start()
    {
        if (TimeManager.Instance)
        {
            TimeManager.Instance.OnDayStart.AddListener(StartSwapCard);
            TimeManager.Instance.OnNightStart.AddListener(StartSwapCard);
        }
    }

   

    /// <summary>
    /// Removes only the listeners that Start added when a TimeManager existed.
    /// </summary>
    void OnDisable()
    {
        if (TimeManager.Instance)
        {
            TimeManager.Instance.OnDayStart.RemoveListener(StartSwapCard);
            TimeManager.Instance.OnNightStart.RemoveListener(StartSwapCard);
        }
    }

    internal void Disable(bool disabled)
    {
        IsDisabled = disabled;
    }

    void OnMouseEnter()
    {
        if (!_info.IsMovable || IsDisabled) return;

        // While any card is being dragged, hover effects on other cards are suppressed.
        if (!PlayerController.Cursor.IsCardHeld())
        {
            _vizualizer.SetHighlight(true);
            SetLayerOrder(true);
        }
    }
    void OnMouseExit()
    {
        if (!_info.IsMovable || IsDisabled) return;
        if (!PlayerController.Cursor.IsCardHeld())
        {
            _vizualizer.SetHighlight(false);
            SetLayerOrder(false);
        }
    }

    void OnMouseDown()
    {
        if (!_info.IsMovable || IsDisabled) return;
        if (!PlayerController.Cursor.IsCardHeld())
        {
            PlayerController.Cursor.HoldCard(this);
            AudioManager.ActiveInstance.Play("Pickup");

            // A trigger collider lets the dragged card pass over others without pushing them.
            _collider.isTrigger = true;
            _vizualizer.SetHighlight(false);

            // Cutting the link to the old pile lets that pile recompute, while this card keeps its
            // own children.
            SetAsParent();
            SetLayerOrder(true);

        }
    }

    void OnMouseUp()
    {
        if (!_info.IsMovable || IsDisabled) return;
        if (PlayerController.Cursor.IsSameCard(this))
        {
            PlayerController.Cursor.ReleaseCard();
            AudioManager.ActiveInstance.Play("PutDown");

            // A zero-direction cast only tests overlap at the raw mouse point with radius 0.1. The
            // card and the cards it carries can be hit, which is why its own pile is skipped below.
            RaycastHit2D[] hits = Physics2D.CircleCastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), .1f, Vector2.zero);
            // The collider becomes solid again only after the cast.
            _collider.isTrigger = false;
            foreach (var hit in hits)
            {
                Card card = hit.collider.GetComponent<Card>();
                // Hits whose top card is this one belong to the dragged pile itself and are
                // skipped. For example, dragging A (carrying B) onto pile C→D attaches A under D,
                // giving C→D→A→B.
                if (card && card.GetTopCard() != this)
                {
                    card.GetLastCard().SetChild(this);
                    card.GetTopCard().OnPileChange();
                    return;
                }
            }
            // Nothing was hit under the pointer, so the card stays loose with physics back on and
            // z reset to 0.
            SetAsParent();
            OnPileChange();
        }
    }

    /// <summary>
    /// This is meant to be called on a top card. A pile A→B→C gives Crafting the list [A, B, C].
    /// </summary>
    public virtual void OnPileChange()
    {
        List<Card> allCard = new List<Card>();
        GetAllCard(allCard);
        _crafting.SetCrafting(allCard);
    }

    protected void GetAllCard(List<Card> cards)
    {
        cards.Add(this);
        if (_childCard)
        {
            _childCard.GetAllCard(cards);
        }
    }

    /// <summary>
    /// The caller passes the last card of a pile, so this card has no child before the link is
    /// made. The incoming card stops its own crafting because only the pile's top card crafts.
    /// </summary>
    void SetChild(Card InChild)
    {
        if (InChild._crafting.IsRunning)
        {
            InChild._crafting.StopCrafting();
        }
        _childCard = InChild;
        InChild._parentCard = this;
        InChild.transform.SetParent(_childSocket);
        InChild.transform.localPosition = Vector3.zero;

        UpdateChildren();

        GetTopCard().OnPileChange();
    }

    /// <summary>
    /// Recursively makes every card below this one kinematic, puts it on layer 7, and sets it at
    /// local z of -1 under its socket, so stacked cards follow their parent's transform.
    /// </summary>
    void UpdateChildren()
    {
        if (!_childCard)
        {
            return;
        }

        _childCard._rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
        _childCard.gameObject.layer = 7;
        _childCard.SetLayerOrder();
        _childCard.UpdateChildren();
    }

    /// <summary>
    /// Makes this card a loose top card while keeping any cards below it attached.
    /// </summary>
    public void SetAsParent()
    {
        if (_parentCard)
        {
            Card parent = _parentCard;
            //Disconnect From Parent
            _parentCard._childCard = null;
            _parentCard = null;
            // The link is cut before the old pile's top is found, so the list it gets from
            // GetAllCard no longer includes this card or its children.
            parent.GetTopCard().OnPileChange();
        }

        transform.SetParent(null);
        // Non-movable cards stay kinematic.
        if (_info.IsMovable)
        {
            _rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
        }
        gameObject.layer = 6;

        SetLayerOrder();

        UpdateChildren();
    }

    public Card GetTopCard()
    {
        Card card = this;
        while (card._parentCard)
        {
            card = card._parentCard;
        }
        return card;
    }

    public Card GetLastCard()
    {
        Card card = this;
        while (card._childCard)
        {
            card = card._childCard;
        }
        return card;
    }













    /// <summary>
    /// Only a card with no movement is switched to kinematic here.
    /// </summary>
    public virtual void SetInfo(CardInfo info)
    {
        _info = info;
        _vizualizer.InitVisual(_info);

        if (!_info.IsMovable)
        {
            _rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
        }

        if (!_info.HasHealth)
        {
            return;
        }
        // A dead card's health is refilled from the new info. A living card keeps its value and
        // only rebroadcasts it, so the refreshed visual shows the current health.
        if (_health.IsDeath)
        {
            _health.InitHealth(_info.Health);
        }
        else
        {
            _health.InvokeOnHealthChange();
        }
    }

    public CardInfo GetInfo()
    {
        return _info;
    }

    public void SwapCard()
    {
        Disable(false);
        SetInfo(_info.OtherSide);
        GetTopCard().OnPileChange();
    }

    /// <summary>
    /// A card with no info or no other side is removed outright. A side that names itself as its
    /// other side does not flip.
    /// </summary>
    public void StartSwapCard()
    {
        if (!_info || !_info.OtherSide)
        {
            DissolveCard();
            return;
        }
        if (_info == _info.OtherSide)
        {
            return;
        }
        StartCoroutine(SwapCor());
    }

    /// <summary>
    /// At 140 degrees per second each half takes about 90/140 ≈ 0.64 s. The info is swapped at 90
    /// degrees, when the card is edge-on.
    /// </summary>
    IEnumerator SwapCor()
    {
        Vector3 angle = transform.rotation.eulerAngles;
        angle.y = 0;

        while (angle.y < 90)
        {
            yield return null;
            angle.y += Time.deltaTime * 140f;
            transform.rotation = Quaternion.Euler(angle.x, angle.y, angle.z);
        }
        // Snaps to exactly 90 degrees to remove the last frame's overshoot.
        angle = transform.rotation.eulerAngles;
        angle.y = 90;
        transform.rotation = Quaternion.Euler(angle.x, angle.y, angle.z);
        SwapCard();

        angle = transform.rotation.eulerAngles;

        angle.y = 90;

        // Rotates back until the angle drops below 0, then snaps to 0.
        while (angle.y >= 0)
        {
            yield return null;
            angle.y -= Time.deltaTime * 140f;
            transform.rotation = Quaternion.Euler(angle.x, angle.y, angle.z);
        }
        angle = transform.rotation.eulerAngles;
        angle.y = 0;
        transform.rotation = Quaternion.Euler(angle.x, angle.y, angle.z);
    }

    public void PortalDestroy()
    {
        AudioManager.ActiveInstance.Play("Portal");
        DefaultDestroy();
    }   

    public void DissolveCard() 
    {


        // Leaving the pile first makes it recompute its crafting without this card.
        if (_parentCard)
        {
            SetAsParent();
        }
        DefaultDestroy();
    }

    public void DestroyCard()
    {
        // Only bonus cards can be removed this way. The call is ignored for every other type.
        if (_info.CardType != CardType.BonusCard)
        {
            return;
        }

        // Leaving the pile first makes it recompute its crafting without this card.
        if (_parentCard)
        {
            SetAsParent();
        }
        DefaultDestroy();
    }

    protected virtual void OnDeath()
    {
        DefaultDestroy();
    }

    void DefaultDestroy()
    {
        // Losing a player or portal card loads the lose screen.
        if(_info.CardType == CardType.Player || _info.CardType == CardType.Portal)
        {
            UIScriptManu.Instance.LoadLose();
        }

        // Any cards below become their own loose pile instead of being destroyed with this card.
        if (_childCard)
        {
            _childCard.SetAsParent();
        }
        if (_parentCard)
        {
            _parentCard._childCard = null;
            _parentCard = null;
        }
        Destroy(gameObject);
    }


    /// <summary>
    /// The held card keeps the grab offset, so the point that was clicked stays under the pointer,
    /// and it keeps its own z.
    /// </summary>
    void Update()
    {
        if (PlayerController.Cursor.IsSameCard(this))
        {
            Vector3 pos = PlayerController.Cursor.OffsetCursorPosition + PlayerController.Cursor.CursorPosition;
            pos.z = transform.position.z;
            transform.position = pos;
        }
    }

    void SetLocalZ(int z)
    {
        var localPos = transform.localPosition;
        localPos.z = z;
        transform.localPosition = localPos;
    }

    /// <summary>
    /// Stacked cards use a local z of -1. Loose cards use a world z of -100 when highlighted and 0
    /// otherwise.
    /// </summary>
    public void SetLayerOrder(bool IsHighlight = false)
    {
        if (_parentCard)
        {
            SetLocalZ(-1);
        }
        else
        {
            Vector3 pos = transform.position;
            if (IsHighlight)
            {
                pos.z = -MAX_CURSOR_FRONT_LAYER;
            }
            else
            {
                pos.z = 0;
            }
            transform.position = pos;
        }
    }

    public int GetLayerOrder()
    {
        // The z value is truncated to an int.
        return (int)transform.position.z;
    }
}
