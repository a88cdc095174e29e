// Stand-in for DevExpress.LookAndFeel and DevExpress.Skins: skins only change how controls are drawn,
// so here they keep the skin's name and draw nothing of their own.
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    public class DefaultLookAndFeel : Component
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();

        public DefaultLookAndFeel(IContainer container)
        {
            container.Add(this);
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }
    }

    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
    }
}

namespace DevExpress.Skins
{
    public static class SkinManager
    {
        public static void EnableFormSkins()
        {
        }

        public static void EnableMdiFormSkins()
        {
        }
    }
}
