using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Code;
using Code.DataInfo;

namespace CaldeLio
{
    public class PersonInfoWin : Form
    {
        public void LoadComboBox() { throw new NotImplementedException(); }
    }
}
