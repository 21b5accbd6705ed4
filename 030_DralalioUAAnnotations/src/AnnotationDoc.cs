/*
 * Pairs an annotation's data object with the Layer that draws it, plus a free-form name; Visible
 * reads and writes the layer's flag, so UaAnno must be assigned before Visible is used.
 */
using System;

namespace Dralalio.UAAnnotations {
	[Serializable]
	public class AnnotationDoc {
		private UAAnnObject _leadobj;
		public UAAnnObject Object {
			get { return _leadobj; }
			set { _leadobj = value; }
		}

		private Layer _uaAnno;
		public Layer UaAnno
		{
			get { return _uaAnno; }
			set { _uaAnno = value; }
		}

		private string _name;
	
		public bool Visible
		{
			get { return UaAnno.Visible; }
			set { UaAnno.Visible = value; }
		}

		public virtual void Destroy()
		{
		}
		public AnnotationDoc()
		{

		}

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
	}
}
