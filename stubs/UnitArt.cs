// Stand-in for Windows path handling in GDI+: UnitManagement.InitDataList opens the units' avatar
// and flag pictures with Image.FromFile(StartupPath + "\\Built-in-avatar\\" + name); Mono hands that
// path to its GDI+ unchanged (MONO_IOMAP does not reach it), so the backslashes are not read as
// folders. This fills UnitManagement's shared image lists from the same files beside the program
// (the exe's folder; for the tests, the folder of the test assembly), in the order InitDataList
// would, which then finds them loaded and leaves them as they are.
using System;
using System.Drawing;
using System.IO;
using Code.DigFrm;

namespace Code
{
    public static class UnitArt
    {
        public static string Folder(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        public static void Load()
        {
            if (UnitManagement.AvatarListImage.Images.Count != Common.AvatarImageClassData.Count)
            {
                UnitManagement.AvatarListImage.Images.Clear();
                UnitManagement.AvatarListImage.ImageSize = new Size(70, 76);
                foreach (AvatarImageClass avatar in Common.AvatarImageClassData)
                {
                    UnitManagement.AvatarListImage.Images.Add(Image.FromFile(Path.Combine(Folder("Built-in-avatar"), avatar.ImageName)));
                }
            }
            if (UnitManagement.NationalListImage.Images.Count <= 0)
            {
                UnitManagement.NationalListImage.ImageSize = new Size(70, 46);
                for (int i = 99; i <= 305; i++)
                {
                    UnitManagement.NationalListImage.Images.Add(Image.FromFile(Path.Combine(Folder("Built-in-national-flag"), i + ".jpg")));
                }
            }
        }
    }
}
