/*
 * Shrinks a LineRenderer's start and end widths by rate units per second, clamping each at zero.
 * The object is destroyed after destroyTime seconds unless destroyTime is negative. SetScale
 * resets both widths: for example, a width of 2 with rate 1 reaches zero after 2 seconds.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.FX
{
    public class LineRenderer_ShrinkOverTime : MonoBehaviour
    {
        public float rate = 1;
        public float destroyTime = 5;

        private LineRenderer line;

        private void OnEnable()
        {
            this.line = base.GetComponent<LineRenderer>();
        }

        private void Start()
        {
            this.line = base.GetComponent<LineRenderer>();

            if (this.destroyTime >= 0)
            {
                Destroy(base.gameObject, this.destroyTime);
            }
        }

        private void Update()
        {
            this.line.startWidth -= Time.deltaTime * this.rate;
            this.line.endWidth -= Time.deltaTime * this.rate;
            if (this.line.startWidth <= 0)
                this.line.startWidth = 0;

            if (this.line.endWidth <= 0f)
                this.line.endWidth = 0;
        }

        public void SetScale(float scale)
        {
            this.line.startWidth = scale;
            this.line.endWidth = scale;
        }
    }
}
