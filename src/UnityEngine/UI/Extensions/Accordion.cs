/*
 * Stores how an accordion group switches sections, either instantly or by tween, and for how long.
 * The attributes make Unity add the vertical layout, size fitter and toggle group it needs.
 */
namespace UnityEngine.UI.Extensions
{
	[RequireComponent(typeof(VerticalLayoutGroup), typeof(ContentSizeFitter), typeof(ToggleGroup))]
	[AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
	public class Accordion : MonoBehaviour
	{
		public enum Transition
		{
			Instant,
			Tween
		}

		[SerializeField] private Accordion.Transition m_Transition;

		/// <summary>
		/// Defaults to 0.3, and serialization makes it editable in the Inspector.
		/// </summary>
		[SerializeField]private float m_TransitionDuration = 0.3f;

		public Accordion.Transition transition
		{
			get
			{
				return this.m_Transition;
			}
			set
			{
				this.m_Transition = value;
			}
		}

		public float transitionDuration
		{
			get
			{
				return this.m_TransitionDuration;
			}
			set
			{
				this.m_TransitionDuration = value;
			}
		}		
	}
}
