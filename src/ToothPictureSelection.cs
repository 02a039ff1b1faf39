/*
 * Holds the current tooth picked in a tooth picture together with the set of picked teeth. Two
 * event argument classes pass either one jaw part and tooth type pair or the whole selection.
 * ToothPictureSelection changes its current position through SetTeeth, SetTooth and SetFace. A
 * change to a different tooth goes through Reset, which resets the surfaces and replaces the teeth
 * collection.
 */
namespace GarreRen.AllaRa
{
    public class ToothPictureSelectEventArgs : System.EventArgs
    {
        JawParts jp;
        ToothTypes tt;

        public ToothPictureSelectEventArgs(JawParts JawPart,ToothTypes ToothType)
		{
			jp = JawPart;
            tt = ToothType;
		}

        public JawParts JawPart
        {
            get
            {
                return jp;
            }
        }

        public ToothTypes ToothType
        {
            get
            {
                return tt;
            }
        }
    }

    
    public class ToothPictureClickEventArgs : System.EventArgs
    {
        ToothPictureSelection _selection;

        public ToothPictureClickEventArgs(ToothPictureSelection selection)
        {
            _selection = selection;
        }
 
        public ToothPictureSelection Selection
        {
            get
            {
                return _selection;
            }
        }
    }

    /// <summary>
    /// The inherited JawPart and ToothType mark the current tooth, and Teeth holds every picked
    /// tooth.
    /// </summary>
    public class ToothPictureSelection : ToothSet
    {
        public ToothCollection Teeth = new ToothCollection();

        /// <summary>
        /// Moves to ts and reinitialises the surfaces. Teeth is replaced with a new empty
        /// collection rather than cleared.
        /// </summary>
        public void Reset(ToothSite ts)
        {
            this.JawPart = ts.JawPart;
            this.ToothType = ts.ToothType;
            this.SurfaceList.Init();
            this.Roots = ts.Roots;
            this.Teeth = new ToothCollection();
        }

        /// <summary>
        /// Adding makes ts the current tooth, and positions already in Teeth are not added twice.
        /// Removing clears the current position to None.
        /// </summary>
        public void SetTeeth(ToothSite ts,bool bAdd)
        {
            if (bAdd)
            {
                if (!Teeth.Contain(ts))
                {
                    Teeth.Add(ts);
                }
                JawPart = ts.JawPart;
                ToothType = ts.ToothType;
            }
            else
            {
                Teeth.Remove(ts);
                JawPart = JawParts.None;
                ToothType = ToothTypes.None;
            }
        }

        public void SetTeeth(ToothCollection tgs)
        {
            foreach (ToothSite ts in tgs)
            {
                SetTeeth(ts, true);
            }
        }

        /// <summary>
        /// For the same position, copies the surfaces of ts; for another position, resets to ts.
        /// </summary>
        public void SetTooth(ToothSite ts)
        {
            if (JawPart == ts.JawPart
                && ToothType == ts.ToothType)
            {
                SurfaceList.Clear();
                SurfaceList.Add(ts.SurfaceList);
            }
            else
            {
                Reset(ts);
            }
        }

        public void MoveTooth(ToothSite ts)
        {
            Reset(ts);
        }

        /// <summary>
        /// For the same position, sets or clears the surface bits of ts using OR or AND-NOT; for
        /// another position, resets to ts.
        /// </summary>
        public void SetFace(ToothSite ts,bool bSet)
        {
            if (JawPart == ts.JawPart
                && ToothType == ts.ToothType)
            {
                ToothSurface s = SurfaceList.GetSurface();
                if (bSet)
                {
                    SurfaceList.SetSurface(s | ts.SurfaceList.GetSurface());
                }
                else
                {
                    SurfaceList.SetSurface(s & ~(ts.SurfaceList.GetSurface()));
                }
            }
            else
            {
                Reset(ts);
            }
        }
    }
}
