/*
 * Plain record of one batch entry: workpiece and air temperatures with average deflection and
 * average delta, each defaulting to 0.
 */
namespace ZennoRia.Modules.HighTemp
{
	class HTBatchItem
	{
		internal float TempPiece = 0;
		internal float TempAir = 0;
		internal float AvgDeflection = 0;
		internal float AvgDelta = 0;

		public HTBatchItem(float TempPiece = 0, float TempAir = 0, float AvgDeflection = 0, float AvgDelta = 0)
		{
			this.TempPiece =      TempPiece;
			this.TempAir =        TempAir;
			this.AvgDeflection =  AvgDeflection;
			this.AvgDelta
				 =      AvgDelta;
		}
	}
}
