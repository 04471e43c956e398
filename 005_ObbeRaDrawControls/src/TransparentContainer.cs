namespace ObbeRa.DrawControls
{
  using System.Drawing;
  using System.Windows.Forms;

  using ObbeRa.Draw;

  /// <summary>
  /// This object does very little, and is intended to be a baseclass for a set of transparent draw objects
  /// </summary>
  public class TransparentContainer: 
    Object
    {
      #region P R I V A T E  M E M B E R S
      /// <summary>
      /// When set, children are clipped to our bounds; by default they may draw outside them.
      /// </summary>
      private bool m_bClipChildren;
      #endregion
      
      #region P U B L I C  M E T H O D S

      #region C'T O R  /  D ' T O R
      /// <summary>
      /// C'tor
      /// </summary>
      /// <param name="winCanvas">Our canvas</param>
      public TransparentContainer(Control winCanvas)
        : base(winCanvas)
      {
        // Transparent by default so objects behind show through where no child draws.
        BackColor = Color.Transparent;
      } // C'tor

      /// <summary>
      /// C'tor
      /// </summary>
      /// <param name="objParent">Our parent</param>
      public TransparentContainer(Object objParent)
        : base(objParent)
      {
        BackColor = Color.Transparent;
      } // C'tor  
      #endregion

      #region P U B L I C  P R O P E R T I E S
      public bool ClipChildren
      {
        get { return m_bClipChildren; }
        set { m_bClipChildren = value; }
      } // ClipChildren Property
      #endregion

      #region O V E R R I D E S
      /// <summary>
      /// Draw our children.  The look of this is that both the transparent container and its children are transparent
      /// to placing (draw) a list of object in any order for correct Z ordering
      /// </summary>
      /// <param name="objContext">The current context</param>
      protected override void DrawChildren(Context objContext)
      {
        if (ClipChildren)
        {
          // The clip region is restored when the using block disposes it, even if a child throws.
          using (new SetClipRegion(objContext, Bounds))
            base.DrawChildren(objContext);
        }
        else
          base.DrawChildren(objContext);
      } // DrawChildren method
      #endregion

      #endregion

    } // TransparentContainer class
} // ObbeRa.DrawControls namespace
