/*
 * Types for modal windows: extra button options, a layout axis, and factory contracts whose Create
 * returns a new GameObject for a button or element. They also include a controller contract with a
 * forced order and an Initialize call, colour and shop button options, and a padding struct.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public enum AdditionalButtonOption
    {
        GO_TO_GAMECHIPS_SHOP,
        GO_TO_GOLD_SHOP,
        GO_TO_LOBBY_SHOP,
        DISABLE_CLOSE_ON_CLICK
    }

    public enum Axis
    {
        HORIZONTAL,
        VERTICAL
    }

    public interface DialogWindowButton
    {
        GameObject Create();
    }

    public interface DialogWindowElement
    {
        GameObject Create();
    }

    public interface IDialogButtonController
    {
        int ForcedOrder { get; }
        void Initialize();
    }

    public enum ModalButtonOption
    {
        BLUE,
        GREEN,
        RED,
        GO_TO_SHOP
    }

    /// <summary>
    /// Serializable lets Unity serialize its four float fields, and show them in the inspector,
    /// when a MonoBehaviour or asset holds it as a field.
    /// </summary>
    [Serializable]
    public struct Padding
    {
        public float Left;
        public float Right;
        public float Top;
        public float Button;
    }
}
