/*
 * Tree model that builds its nodes through InputRapidService when constructed and on Update, and
 * keeps UnReloadedNodes in step with the check boxes. Checking a leaf removes its route and
 * unchecking adds it back. Output hands Source and that list to OutputRapidService, which drops
 * every item still listed.
 */
using Aga.Controls.Tree;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    public class MppTreeModel : TreeModel
    {
        private InputRapidService _inputRapidService;

        private List<string> _unReloadedNodes;

        public List<string> UnReloadedNodes
        {
            get
            {
                return _unReloadedNodes;
            }

            set
            {
                if (value == _unReloadedNodes)
                {
                    return;
                }

                _unReloadedNodes = value;
            }
        }

        public List<MppController> Source { get; set; }

        public MppTreeModel(List<MppController> mppControllers)
        {
            _unReloadedNodes = new List<string>();
            this.NodesChanged += MppTreeModel_NodesChanged;
            // Generate model by input parameters when instance is created.
            _inputRapidService = new InputRapidService();
            // The return value is ignored, so an empty controller list yields a model with no
            // nodes and Source left null.
            _inputRapidService.AddOrUpdateMppTreeModel(this, mppControllers);
        }

        private void MppTreeModel_NodesChanged(object sender, TreeModelEventArgs args)
        {
            // Only the first changed child is examined, and it must be a leaf. The three Parent
            // steps assume the item, header, task, controller depth that InputRapidService builds,
            // which gives the same route string.
            if (!((Node)args.Children[0]).IsLeaf) return;

            string controllerName = ((Node)args.Children[0]).Parent.Parent.Parent.Text;
            string taskName = ((Node)args.Children[0]).Parent.Parent.Text;
            string titleName = ((Node)args.Children[0]).Parent.Text;
            string nodeName = ((Node)args.Children[0]).Text;
            string route = controllerName + "?" + taskName + "?" + titleName + "?" + nodeName;
            // Checked removes the first matching route, unchecked appends it once, and an
            // indeterminate state leaves the list as it is.
            if (((Node)args.Children[0]).CheckState.Equals(CheckState.Checked))
            {
                var index = _unReloadedNodes.IndexOf(route);
                if (index != -1)
                {
                    _unReloadedNodes.RemoveAt(index);
                }
            }
            else if (((Node)args.Children[0]).CheckState.Equals(CheckState.Unchecked))
            {
                // Unchecking again does not add the route a second time if it is already listed.
                if (!_unReloadedNodes.Contains(route))
                {
                    _unReloadedNodes.Add(route);
                }
            }
        }

        public MppTreeModel Update(List<MppController> mppControllers, params string[] paths)
        {
            _inputRapidService.AddOrUpdateMppTreeModel(this, mppControllers, paths);
            return this;
        }

        public List<MppController> Output()
        {
            OutputRapidService outputReloadService = new OutputRapidService();
            // Source is trimmed in place and returned, so the model's own controller data loses
            // every unselected item.
            return outputReloadService.CreateMppControllers(Source, UnReloadedNodes);
        }
    }
}
