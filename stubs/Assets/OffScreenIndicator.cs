// Stand-in for the Greyman off-screen indicator asset: keeps the targets it should point at.
using System.Collections.Generic;
using UnityEngine;

namespace Greyman
{
    public class OffScreenIndicator : MonoBehaviour
    {
        public List<Transform> targets = new List<Transform>();

        public void AddIndicator(Transform target, int indicatorID)
        {
            targets.Add(target);
        }
    }
}
