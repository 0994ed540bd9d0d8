/// <summary>
/// Caches two 16-bit figures taken from static LoadedImage measurement helpers applied to
/// Series.Picture: Sum from a MeasureHeightInCells variant and Count from a MeasureWidthInCells
/// variant or MeasureDepthInCells. It also keeps a derived Average. The public methods come in
/// three shapes that differ mainly in which helper variants they call. One shape only refreshes
/// Count and Sum. One also sets Average to Sum divided by Count, with a fixed fallback of 0 or 1
/// when Count is too small. One sets Average to Sum divided by a caller-supplied divisor. Every
/// method other than the constructors first checks Series for null and, when it is null, leaves all
/// fields as they were, so results persist until a later call overwrites them.
/// </summary>
public class SeriesAverager
{
    /// <summary>
    /// The image the measurements are read from. It is null after the parameterless constructor,
    /// and while it is null every method returns without touching Count, Sum or Average.
    /// </summary>
    public LoadedImage Series;
    /// <summary>
    /// Holds the last width or depth measurement, narrowed to short. The Count-guarded averaging
    /// methods use it as the denominator; the divisor-based methods write it but never read it.
    /// </summary>
    public short Count;
    /// <summary>
    /// Holds the last height measurement, narrowed to short, so a helper result outside -32768 to
    /// 32767 is not kept as is. It is the numerator of every Average computed in this class.
    /// </summary>
    public short Sum;
    public int Offset;

    /// <summary>
    /// Average comes from Sum and the caller's divisor only; the Count read alongside it is stored
    /// but not used. Integer division truncates toward zero, so Sum 7 with divisor 2 gives 3 and
    /// Sum -7 gives -3. A divisor of 0 throws DivideByZeroException after Sum and Count have
    /// already been overwritten, which leaves Average at its old value.
    /// </summary>
    public void UpdateScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells8(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells6(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    /// <summary>
    /// Refreshes only the two measurements and does not recompute Average, so a value set by an
    /// earlier call stays even if it no longer matches Sum and Count.
    /// </summary>
    public void FetchCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells2(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells7(Series.Picture);
        }
    }

    public void ApplyScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells4(Series.Picture);
            Count = (short)LoadedImage.MeasureDepthInCells(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void RebuildScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells7(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells8(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void RecomputeScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells6(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells7(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    /// <summary>
    /// The guard is Count &gt; 1, so a Count of 1 takes the fallback: Sum 9 with Count 1 yields
    /// Average 1, not 9. Count 4 with Sum 10 yields 2 because the division truncates. Zero or
    /// negative counts also take the fallback, which keeps the division from ever seeing zero.
    /// </summary>
    public void MeasureAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells4(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells5(Series.Picture);
            Average = (short)(Count > 1 ? (short)(Sum / Count) : 1);
        }
    }

    /// <summary>
    /// Starts at -1 and neither constructor sets it, so it reads -1 until an averaging method runs
    /// with a non-null Series or a caller assigns it. A computed Average can also be -1, for
    /// example Sum -3 over Count 3, so -1 alone does not prove that nothing ran.
    /// </summary>
    public short Average = -1;

    /// <summary>
    /// Defaults to -1 and is set to 0 by the image constructor; nothing else in this class reads or
    /// changes it.
    /// </summary>
    public long StartTicks = -1L;

    /// <summary>
    /// Leaves Series null, so every method does nothing until a caller assigns Series; until then
    /// Count and Sum stay 0 and Average stays -1.
    /// </summary>
    public SeriesAverager() { }

    public void PullCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells2(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells6(Series.Picture);
        }
    }

    /// <summary>
    /// Unlike MeasureAverage, the guard here is Count &gt; 0, so Count 1 divides normally and Sum 9
    /// gives 9; only a Count of 0 or below falls back to 1.
    /// </summary>
    public void EstimateAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells7(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells5(Series.Picture);
            Average = (short)(Count > 0 ? (short)(Sum / Count) : 1);
        }
    }

    public void DeriveAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells7(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells8(Series.Picture);
            Average = (short)(Count > 1 ? (short)(Sum / Count) : 1);
        }
    }

    public void ObtainCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells3(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells2(Series.Picture);
        }
    }

    /// <summary>
    /// Takes the denominator from the depth measurement instead of a width one; the Count &gt; 1
    /// guard and the fallback of 1 match MeasureAverage.
    /// </summary>
    public void EvaluateAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells6(Series.Picture);
            Count = (short)LoadedImage.MeasureDepthInCells(Series.Picture);
            Average = (short)(Count > 1 ? (short)(Sum / Count) : 1);
        }
    }

    /// <summary>
    /// GaugeAverage reads the same two helpers and applies the same guard and fallback, so both
    /// methods always leave the fields in the same state.
    /// </summary>
    public void DetermineAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells9(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells5(Series.Picture);
            Average = (short)(Count > 1 ? (short)(Sum / Count) : 1);
        }
    }

    public void RefreshScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells6(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells3(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    /// <summary>
    /// Differs from EvaluateAverage only in its guard: with Count &gt; 0, a depth of 1 gives Sum
    /// itself rather than 1.
    /// </summary>
    public void CalculateAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells6(Series.Picture);
            Count = (short)LoadedImage.MeasureDepthInCells(Series.Picture);
            Average = (short)(Count > 0 ? (short)(Sum / Count) : 1);
        }
    }

    public void EstablishAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells4(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells7(Series.Picture);
            Average = (short)(Count > 0 ? (short)(Sum / Count) : 1);
        }
    }

    public void ReloadScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells7(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells7(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void QuantifyAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells2(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells3(Series.Picture);
            Average = (short)(Count > 1 ? (short)(Sum / Count) : 1);
        }
    }

    public void GaugeAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells9(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells5(Series.Picture);
            Average = (short)(Count > 1 ? (short)(Sum / Count) : 1);
        }
    }

    public void ResyncScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells2(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells2(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    /// <summary>
    /// The fallback here is 0 rather than 1, so an Average of 0 can mean either that Count was not
    /// positive or that Sum was smaller in magnitude than Count, as with Sum 2 over Count 5.
    /// </summary>
    public void AssessAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells8(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells3(Series.Picture);
            Average = (short)(Count > 0 ? (short)(Sum / Count) : 0);
        }
    }

    public void AcquireCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells3(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells6(Series.Picture);
        }
    }

    public void TallyAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells8(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells5(Series.Picture);
            Average = (short)(Count > 0 ? (short)(Sum / Count) : 1);
        }
    }

    /// <summary>
    /// Count comes from the depth measurement but, as in every divisor-based method, plays no part
    /// in Average.
    /// </summary>
    public void ResetScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells2(Series.Picture);
            Count = (short)LoadedImage.MeasureDepthInCells(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void ReviseScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells6(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells6(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void RenewScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells2(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells6(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void WeighAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells5(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells2(Series.Picture);
            Average = (short)(Count > 1 ? (short)(Sum / Count) : 1);
        }
    }

    /// <summary>
    /// Uses the same helper pair as DetermineAverage but scales Sum by the divisor instead of by
    /// Count.
    /// </summary>
    public void ReplaceScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells9(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells5(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void RetrieveCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells3(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells(Series.Picture);
        }
    }

    public void SampleAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells5(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells6(Series.Picture);
            Average = (short)(Count > 0 ? (short)(Sum / Count) : 1);
        }
    }

    public void ProbeAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells2(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells8(Series.Picture);
            Average = (short)(Count > 0 ? (short)(Sum / Count) : 1);
        }
    }

    /// <summary>
    /// A negative divisor flips the sign, so Sum 10 with divisor -3 gives -3.
    /// </summary>
    public void RescaleScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells7(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void ReapplyScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells5(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells2(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    /// <summary>
    /// Dereferences image.Picture without a null check, so a null argument throws
    /// NullReferenceException. Series is assigned, StartTicks is set to 0, and then Count and Sum
    /// are read with the same helpers ObtainCountAndSum uses. Average is not computed here and
    /// stays -1.
    /// </summary>
    public SeriesAverager(LoadedImage image)
    {
        Series = image;
        StartTicks = 0L;
        Count = (short)LoadedImage.MeasureWidthInCells3(image.Picture);
        Sum = (short)LoadedImage.MeasureHeightInCells2(image.Picture);
    }

    public void ReassessScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells6(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells5(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void ReprocessScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells3(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells5(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    /// <summary>
    /// Reads the same helpers as DetermineAverage and GaugeAverage, but its Count &gt; 0 guard and
    /// fallback of 0 mean Count 1 yields Sum itself and Count 0 yields 0 rather than 1.
    /// </summary>
    public void ProfileAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells9(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells5(Series.Picture);
            Average = (short)(Count > 0 ? (short)(Sum / Count) : 0);
        }
    }

    public void CollectCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells7(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells6(Series.Picture);
        }
    }

    public void SurveyAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells5(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells5(Series.Picture);
            Average = (short)(Count > 1 ? (short)(Sum / Count) : 1);
        }
    }

    /// <summary>
    /// Combines the Count &gt; 1 guard with a fallback of 0, so Count 1 gives 0 while Count 2 with
    /// Sum 7 gives 3.
    /// </summary>
    public void InspectAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells3(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells8(Series.Picture);
            Average = (short)(Count > 1 ? (short)(Sum / Count) : 0);
        }
    }

    public void ReevaluateScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells5(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells6(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void ExamineAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells2(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells3(Series.Picture);
            Average = (short)(Count > 0 ? (short)(Sum / Count) : 1);
        }
    }

    public void RedoScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells6(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells8(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void ReshapeScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells3(Series.Picture);
            Count = (short)LoadedImage.MeasureDepthInCells(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void RetuneScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells9(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells8(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    /// <summary>
    /// CaptureCountAndSum and SweepCountAndSum call the same two helpers in the same order, so all
    /// three leave Count and Sum identical.
    /// </summary>
    public void ReadCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells8(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells(Series.Picture);
        }
    }

    public void ImportCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells5(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells6(Series.Picture);
        }
    }

    /// <summary>
    /// Has the same guard and fallback as InspectAverage, but takes both figures from
    /// MeasureHeightInCells8 and MeasureWidthInCells8.
    /// </summary>
    public void CheckAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells8(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells8(Series.Picture);
            Average = (short)(Count > 1 ? (short)(Sum / Count) : 0);
        }
    }

    public void ReceiveCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells3(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells5(Series.Picture);
        }
    }

    public void GatherCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells6(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells4(Series.Picture);
        }
    }

    public void ReweighScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells2(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells3(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void CompareAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells9(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells2(Series.Picture);
            Average = (short)(Count > 0 ? (short)(Sum / Count) : 0);
        }
    }

    public void HarvestCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells3(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells3(Series.Picture);
        }
    }

    /// <summary>
    /// Pairs the unsuffixed height measurement with the depth measurement. With the Count &gt; 1
    /// guard and fallback 0, Sum 12 over depth 1 gives 0 and over depth 3 gives 4.
    /// </summary>
    public void ReviewAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells(Series.Picture);
            Count = (short)LoadedImage.MeasureDepthInCells(Series.Picture);
            Average = (short)(Count > 1 ? (short)(Sum / Count) : 0);
        }
    }

    public void ExtractCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells3(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells8(Series.Picture);
        }
    }

    public void RemeasureScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells9(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells6(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }

    public void CaptureCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells8(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells(Series.Picture);
        }
    }

    /// <summary>
    /// The only CountAndSum method that takes Count from the depth measurement rather than a width
    /// one.
    /// </summary>
    public void GrabCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureDepthInCells(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells2(Series.Picture);
        }
    }

    public void SweepCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells8(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells(Series.Picture);
        }
    }

    /// <summary>
    /// Reads the same pair as DeriveAverage but guards with Count &gt; 0 and falls back to 0. For
    /// Count 1 and Sum 5 this gives 5, where DeriveAverage gives 1.
    /// </summary>
    public void AuditAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells7(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells8(Series.Picture);
            Average = (short)(Count > 0 ? (short)(Sum / Count) : 0);
        }
    }

    public void PickCountAndSum()
    {
        if (Series != null)
        {
            Count = (short)LoadedImage.MeasureWidthInCells6(Series.Picture);
            Sum = (short)LoadedImage.MeasureHeightInCells5(Series.Picture);
        }
    }

    public void TabulateAverage()
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells8(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells7(Series.Picture);
            Average = (short)(Count > 0 ? (short)(Sum / Count) : 0);
        }
    }

    /// <summary>
    /// Reads the same helpers as ReweighScaledAverage and computes Average the same way; Sum 100
    /// with divisor 8 gives 12.
    /// </summary>
    public void ReframeScaledAverage(int divisor)
    {
        if (Series != null)
        {
            Sum = (short)LoadedImage.MeasureHeightInCells2(Series.Picture);
            Count = (short)LoadedImage.MeasureWidthInCells3(Series.Picture);
            Average = (short)(Sum / divisor);
        }
    }
}
