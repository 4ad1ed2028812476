/*
 * Localization contracts: language source data holder, named parameter lookup, and typed asset
 * loading from bundles.
 */
using I2.Loc;
using UnityEngine;

namespace I2.Loc
{
	public interface ILanguageSource
	{
		LanguageSourceData SourceData { get; set; }
	}

	public interface ILocalizationParamsManager
	{
		string GetParameterValue( string Param );
	}

	public interface IResourceManager_Bundles
	{
		Object LoadFromBundle(string path, System.Type assetType);
	}
}
