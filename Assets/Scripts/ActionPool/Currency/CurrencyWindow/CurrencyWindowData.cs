/*
 * Plain data classes that describe a currency window: a title ID and an array of panels. The
 * constructor used decides whether a panel is a content panel with a button or a graphic-only
 * panel. CurrencyWindowController picks the prefab by whether graphicInfo is null.
 * CurrencyWindowTitle receives the same window info and forwards the title ID to the
 * VocabularyTextSetter on its object.
 */
using UnityEngine;
using UnityEngine.Events;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Analytics.Helper;

namespace Assets.Scripts.ActionPool.Currency.CurrencyWindow
{
  public class CurrencyButtonInfo
  {
    public Sprite icon;

    public UnityAction buttonClickAction;
    public Sprite backgroundSprite;

    public string labelIDS;
    public string label;

    /// <summary>
    /// The icon constructor sets a literal label and leaves labelIDS null. The other constructor
    /// sets labelIDS and leaves icon and label null.
    /// </summary>
    public CurrencyButtonInfo(Sprite _icon, string _label, UnityAction _buttonClickAction, Sprite _backgroundSprite = null)
    {
      label = _label;
      icon = _icon;

      buttonClickAction = _buttonClickAction;

      backgroundSprite = _backgroundSprite;
    }

    public CurrencyButtonInfo(string _labelIDS, UnityAction _buttonClickAction, Sprite _backgroundSprite = null)
    {
      labelIDS = _labelIDS;
      buttonClickAction = _buttonClickAction;

      backgroundSprite = _backgroundSprite;
    }
  }

  public class CurrencyPanelContentInfo
  {
    public float graphicsAmount;
    public string messageIDS;

    public Color messageColor;

    public Sprite mainGraphic;

    public float extraGraphicHeight;

    public string[] parameters;

    /// <summary>
    /// This overload leaves extraGraphicHeight at 0. The params strings become parameters, for
    /// example the "1" passed by BUY_HEART_WITH_CRYSTALS.
    /// </summary>
    public CurrencyPanelContentInfo(float _graphicsAmount, string _messageIDS, Sprite _mainGraphic, Color _messageColor, params string[] _parameters)
    {
      graphicsAmount = _graphicsAmount;
      messageIDS = _messageIDS;

      parameters = _parameters;

      mainGraphic = _mainGraphic;

      messageColor = _messageColor;
    }

    /// <summary>
    /// A float argument after the Color selects this overload, as PLAY_ANYWAY does with 80f.
    /// </summary>
    public CurrencyPanelContentInfo(float _graphicsAmount, string _messageIDS, Sprite _mainGraphic, Color _messageColor, float _extraGraphicHeight, params string[] _parameters)
    {
      graphicsAmount = _graphicsAmount;
      messageIDS = _messageIDS;

      parameters = _parameters;

      mainGraphic = _mainGraphic;

      messageColor = _messageColor;
      extraGraphicHeight = _extraGraphicHeight;
    }
  }

  public class PanelGraphicInfo
  {
    public Vector2 size;
    public Vector2 positionOffset;

    public PanelGraphicInfo(Vector2 _size, Vector2 _positionOffset)
    {
      size = _size;
      positionOffset = _positionOffset;
    }
  }

  public class CurrencyPanelInfo
  {
    public Color panelColor;

    public CurrencyPanelContentInfo contentInfo;

    public CurrencyButtonInfo buttonInfo;

    public PanelGraphicInfo graphicInfo;

    /// <summary>
    /// Content panel: graphicInfo stays null, so the controller uses the regular prefab.
    /// </summary>
    public CurrencyPanelInfo(Color _color, CurrencyPanelContentInfo _contentInfo, CurrencyButtonInfo _buttonInfo)
    {
      panelColor = _color;

      contentInfo = _contentInfo;
      buttonInfo = _buttonInfo;
    }

    /// <summary>
    /// Graphic-only panel: contentInfo and buttonInfo stay null.
    /// </summary>
    public CurrencyPanelInfo(Color _panelColor, PanelGraphicInfo _graphicInfo)
    {
      panelColor = _panelColor;

      graphicInfo = _graphicInfo;
    }
  }

  public class CurrencyWindowInfo
  {
    public string titleIDS;

    public CurrencyPanelInfo[] panelsInfos;

    /// <summary>
    /// panelsInfos is the params array itself. Replacing an element later, as
    /// NotEnoughCurrencyWindowManager does, changes this object, and so changes the cached copy
    /// too.
    /// </summary>
    public CurrencyWindowInfo(string _titleIDS, params CurrencyPanelInfo[] _panelsInfos)
    {
      titleIDS = _titleIDS;

      panelsInfos = _panelsInfos;
    }
  }

  public class CurrencyWindowTitle : StrangeBehaviour, IInfoReceiver<CurrencyWindowInfo>
  {
    public void LoadInfo(CurrencyWindowInfo info)
    {
      // Needs a VocabularyTextSetter on the same GameObject.
      GetComponent<VocabularyTextSetter>().IDS = info.titleIDS;
    }
  }
}
