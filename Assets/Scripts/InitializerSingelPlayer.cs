/*
 * Sets up training play by passing the physics engine the description of the level chosen in
 * ChooseLevelModel, then dispatching TableStartSignal through a zero-delay tween call.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

public class InitializerSingelPlayer : MonoBehaviour,  IBeforSpawner
{

    [Inject]
    public PhysicsEngine PhysicsEngine { get; set; }

    [Inject]
    public TableStartSignal TableStartSignal { get; set; }

    [Inject]
    public TableConnectionModel TableConnectionModel { get; set; }

    [Inject]
    public TableModel TableModel { get; set; }

    [Inject]
    public ChooseLevelModel ChooseLevelModel { get; set; }

    public void Apply()
    {
        PhysicsEngine.InitTrainingMode(ChooseLevelModel.GetDescriptionForActualLevel());

        // Even with zero delay, the dispatch waits for a later DOTween update, so listeners run
        // after training mode is initialized and outside Apply.
        DOVirtual.DelayedCall(0, delegate
                                 {
                                     TableStartSignal.Dispatch();
                                 });
    }

}
