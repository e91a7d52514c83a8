/*
 * Builds a Xamarin.Forms toolbar button: an injected shader styles its XAML elements, and a tap
 * runs the description's command through a commander that combines it with a click flash and two
 * steps of a ButtonAnimator built on the shading box.
 */
using System;
using SolroRen.Navigation;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using SolroRen.UserInterface.Common;
using SolroRen.UserInterface.Toolbar;
using AlienForms.CustomControls.Toolbox.Shaders;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.CustomControls.Toolbox
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ToolbarButton
	{
		private const int ANIMATION_DURATION = 150;

		private readonly IAnimatedCommander _clickCommander;

		private ToolbarButton()
		{
			// Loads the XAML first, so boxView, frame and Glyph exist before the public
			// constructor shades them.
			InitializeComponent();
		}

		public ToolbarButton(IShadingBox shadingBox, IToolbarButtonShader buttonShader, IToolbarButtonDescription description)
			: this()
		{
			buttonShader.ShadeButton(boxView, frame, Glyph, description.Glyph);

			var animator = new ButtonAnimator(shadingBox);
			_clickCommander = new ThreePartsAnimationCommander(
				description.Commander,
				ClickAnimationAsync,
				animator.PreparePresentActionAsync,
				animator.PresentAnimationAsync
			);
		}

		private async Task ClickAnimationAsync()
		{
			// Flashes boxView up to one-third opacity, then fades it back out, over 75 ms each.
			await boxView.FadeTo(0.33, 75, Xamarin.Forms.Easing.SpringOut);
			await boxView.FadeTo(0, 75, Xamarin.Forms.Easing.SpringIn);
		}

		private void OnTapped(object sender, EventArgs e)
		{
			// The returned task is not awaited, so the handler returns at once.
			_clickCommander.ExecuteAsync();
		}
	}
}
