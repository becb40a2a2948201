#pragma warning disable 414
namespace NodeCanvas.Framework{

	///Iplement to container classes to support direct access to BBParameters for OnGraphStarted initialization
	public interface ISubParametersContainer {

		///Get parameters that also need initialization
		BBParameter[] GetIncludeParseParameters();
	}
}
