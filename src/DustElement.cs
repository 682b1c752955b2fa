/*
 * Tints this object's renderer material each frame with the dust colour scaled by the sun light's
 * colour, and otherwise defers to the base weather element for setup, transitions and reset.
 */
using UnityEngine;

	[RequireComponent(typeof (AudioSource))]
	public class DustElement : WeatherElement_LegacyParticle {
       
		private Color dustColor = Color.gray;
        private Color dustColorCurrent = Color.gray;

        public override void Initialize() {
			base.Initialize();
			IsInitialized = true;
		}
		
		protected override void Start () {
			base.Start();
        }

		protected override void Update () {
			base.Update();

            // Each channel is scaled by the light, so a red of 0.5 under a sun red of 0.8 gives
            // 0.4; alpha comes from the dust colour alone.
            dustColorCurrent.r = dustColor.r * SunLight.color.r;
            dustColorCurrent.g = dustColor.g * SunLight.color.g;
            dustColorCurrent.b = dustColor.b * SunLight.color.b;
            dustColorCurrent.a = dustColor.a;

            this.GetComponent<Renderer>().material.SetColor("_TintColor", dustColorCurrent);
        }

		public override void Transition(bool fadeIn) {
			base.Transition(fadeIn);
		}
		
		public override void Reset() {
			base.Reset();
		}


        #region Properties

        public Color DustColor {
			get { return dustColor; }
			set { dustColor = value; }
		}
        #endregion
    }
