/*
 * Builds a toolbar view as wide as the screen: an absolute layout holding a five-column grid that
 * starts at the toolbar's Y offset, with one button for each entry in the supplied toolbar
 * description. With exactly one button, a footer label spans the first four columns and the button
 * takes the last column with the central shader. Otherwise buttons fill the columns from the left,
 * and the third column gets the central shader. Every button receives the same shading box.
 */
using SolroRen.Localization.Texts;
using SolroRen.Navigation;
using SolroRen.UserInterface.Toolbar;
using AlienForms.CustomControls.Toolbox.Shaders;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;
using System.Linq;
using Xamarin.Forms;

namespace AlienForms.CustomControls.Toolbox
{
  internal class ToolbarItemsInserting
  {
    public static AbsoluteLayout GetLayout(IShadingBox shadingBox, IToolbarSupport toolbar)
    {
      AbsoluteLayout absoluteLayout = new AbsoluteLayout
      {
        Margin = new Thickness(0),
        Padding = new Thickness(0)
      };

      absoluteLayout.WidthRequest = Metrics.ScreenWidth;
      absoluteLayout.HeightRequest = Metrics.ToolbarHeight;

      Grid toolbarGrid = new Grid
      {
        ColumnSpacing = 0,
        RowSpacing = 0,

        Margin = new Thickness(0),
        Padding = new Thickness(0)
      };

      // The grid fills the part of the layout below the Y start, so ToolbarHeight 60 and
      // ToolbarYStart 10 give a grid 50 high placed at y = 10.
      int height = Metrics.ToolbarHeight - Metrics.ToolbarYStart;
      toolbarGrid.BackgroundColor = ToolbarTheme.Primary;
      Rectangle gridRectangle = new Rectangle(0, Metrics.ToolbarYStart, Metrics.ScreenWidth, height);
      AbsoluteLayout.SetLayoutBounds(toolbarGrid, gridRectangle);

      IToolbar toolbarDescription = toolbar.Toolbar;

      // Five equal star columns are created whatever the number of buttons.
      for (int col = 0; col < 5; col++)
      {
        toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
      }

      ToolbarButton toolbarButton;
      IToolbarButtonShader standardShader = new StandardButtonShader();
      IToolbarButtonShader centralShader = new CentralButtonShader();

      // Count() enumerates the button sequence, and ElementAt(0) below enumerates it again.
      if (toolbarDescription.Buttons.Count() == 1)
      {
        StackLayout labelLayout = new StackLayout
        {
          Margin = Metrics.DefaultPaddingThicknessL,
          Orientation = StackOrientation.Horizontal,
          Spacing = Metrics.DefaultPaddingDouble
        };

        Label label = new Label
        {
          Text = CommonTexts.MainPageBottomText,
          TextColor = MainFooterTheme.TextColor,
          FontSize = Metrics.DefaultFontSizeDouble,
          VerticalOptions = LayoutOptions.Center
        };

        labelLayout.Children.Add(label);

        Grid.SetColumnSpan(labelLayout, 4);
        toolbarGrid.Children.Add(labelLayout);

        toolbarButton = new ToolbarButton(shadingBox, centralShader, toolbarDescription.Buttons.ElementAt(0));
        Grid.SetColumn(toolbarButton, 4);
        toolbarGrid.Children.Add(toolbarButton);
      }
      else
      {
        int col = 0;

        foreach (IToolbarButtonDescription description in toolbarDescription.Buttons)
        {
          // Column index 2 is the middle of the five columns, so with five buttons the third one
          // is drawn with the central shader.
          toolbarButton = new ToolbarButton(shadingBox, (col == 2) ? centralShader : standardShader, description);
          Grid.SetColumn(toolbarButton, col);
          toolbarGrid.Children.Add(toolbarButton);
          col++;
        }
      }

      absoluteLayout.Children.Add(toolbarGrid);
      return absoluteLayout;
    }
  }
}
