/*
 * Resizes this object's RectTransform so it wraps a TextMeshPro text plus padding, on width,
 * height or both. Start caches the text's size plus padding in offsetX and offsetY and subscribes
 * to the chip and synevo update events. Each event and every LateUpdate call Adjust, which resizes
 * only when the text's size plus padding differs from the cached value. Start fills the cache
 * before its own Adjust, so that first call resizes nothing unless the size has already changed.
 */
using UnityEngine;
using TMPro;
using RektTransform;

[RequireComponent(typeof(RectTransform))]
public class AdjustFromText_UI : MonoBehaviour 
{
	[SerializeField] private TextMeshProUGUI TextToAdjustFrom = null;
	
	/// <summary>
	/// Filled lazily by TextRectTransform from TextToAdjustFrom.
	/// </summary>
	private RectTransform _textRectTransform;
	private RectTransform _containerRectTransform;

	[SerializeField] private float verticalPadding;
	[SerializeField] private float horizontalPadding;

	/// <summary>
	/// Last seen text width plus padding; Start overwrites the initial 10 before any comparison.
	/// </summary>
	private float offsetX = 10;
	private float offsetY = 10;

	/// <summary>
	/// OnlyX wins over OnlyY: with both set, only the width is adjusted.
	/// </summary>
	public bool OnlyX;
	public bool OnlyY;

	void OnValidate()
	{
		CommonValidations();
	}

	void OnEnable()
	{
	}

	void CommonValidations()
	{
	}

	public RectTransform TextRectTransform
    {
        get
        {
			// Cached after the first lookup. With no text assigned, each access logs an error and
			// returns null.
			if(_textRectTransform == null)
			{
				if(TextToAdjustFrom != null)
				{
					_textRectTransform = TextToAdjustFrom.GetComponent<RectTransform>();
				}
				else
				{
					Util.LogError("Text refference required!", this);
				}
			}

			return _textRectTransform;
        }
        set
        {
			_textRectTransform = value;
        }
    }

    public RectTransform ContainerRectTransform
    {
        get
        {
			if(_containerRectTransform == null)
			{
				_containerRectTransform = GetComponent<RectTransform>();
			}

			return _containerRectTransform;
        }
        set
        {
			_containerRectTransform = value;
        }
    }

    void Start () 
	{
		EventManager.AddEventListener(EventManager.UPDATE_CHIPS, OnValueUpdate);
		EventManager.AddEventListener(EventManager.UPDATE_SYNEVO,   OnValueUpdate);

		offsetX = TextRectTransform.GetWidth() + horizontalPadding;
		offsetY = TextRectTransform.GetHeight() + verticalPadding;
		
		Adjust();
	}

    void OnValueUpdate(object arg0)
    {
        Adjust();
    }

    void LateUpdate()
    {
        Adjust();
    }

    public void Adjust()
    {
		if(OnlyX)
		{
			CheckOffsetX();
		}
		else if(OnlyY)
		{
			CheckOffsetY();
		}
		else
		{
			CheckOffsetX();
			CheckOffsetY();
		}
    }

	void CheckOffsetX()
	{
		// Exact float comparison on each call. Text 100 wide with padding 10 caches 110; if the
		// text grows to 120, 130 differs from 110, so the cache is updated and the width is
		// recomputed.
		if(offsetX != TextRectTransform.GetWidth() + horizontalPadding)
		{
			offsetX = TextRectTransform.GetWidth() + horizontalPadding;
			AdjustX();
		}
	}

	void CheckOffsetY()
	{
		if(offsetY != TextRectTransform.GetHeight() + verticalPadding)
		{
			offsetY = TextRectTransform.GetHeight() + verticalPadding;
			AdjustY();
		}
	}

	void AdjustX()
	{
		// Width covers the text's offset from the container: text 100 wide, 20 right of the
		// container, padding 10 gives 130. The offset is taken in the container's own units, so a
		// scaled canvas does not scale it.
		ContainerRectTransform.SetWidth(TextRectTransform.GetWidth() + ContainerRectTransform.InverseTransformPoint(TextRectTransform.position).x + horizontalPadding);
	}

	void AdjustY()
	{
		// Height counterpart of AdjustX, using the y of the text's position in container space.
		ContainerRectTransform.SetHeight(TextRectTransform.GetHeight() + ContainerRectTransform.InverseTransformPoint(TextRectTransform.position).y + verticalPadding);
	}
}
