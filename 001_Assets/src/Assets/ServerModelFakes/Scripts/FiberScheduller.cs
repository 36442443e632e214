/*
 * Unity component that drives every registered PoolFiber once per frame with Time.deltaTime. It
 * exposes itself through a static instance that is set in Start and cleared in OnDestroy, so the
 * instance is null before Start and after destruction.
 */
using System.Collections.Generic;
using ExitGames.Concurrency.Fibers;
using UnityEngine;

namespace ixdatra.serverModelFakes
{
    public class FiberScheduller : MonoBehaviour
    {
        private static FiberScheduller __instance;
        
        public static FiberScheduller instance
        {
            get { return __instance;}
        }

        private List<PoolFiber> _fibers = new List<PoolFiber>();

        void Start () {
            __instance = this;
        }

        void OnDestroy () {
            __instance = null;
        }

        public void addFiber(PoolFiber fiber)
        {
            // Duplicates are refused and logged, so each fiber is updated at most once per frame.
            if(!_fibers.Contains(fiber))
            {
                _fibers.Add(fiber);
            }else
            {
                Debug.LogError("fiber already exists in list");
            }
        }
        
        public void removeFiber(PoolFiber fiber)
        {
            if(!_fibers.Remove(fiber))
            {
                Debug.LogError("fiber not found in list");
            }
        }

        void Update()
        {
            float time = Time.deltaTime;

            for (int i = 0; i < _fibers.Count; i++)
            {
                _fibers[i].update(time);
            }
        }
    }
}
