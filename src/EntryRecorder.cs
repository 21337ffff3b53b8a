using System;
using System.Linq;

internal sealed class EntryRecorder : BaseRequest
{
    private readonly RecordSettings settings;
    private string sourceLocation;
    private string targetLocation;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(147978) + Identifier;
    }

    /// <summary>
    /// Create new Instance
    /// </summary>
    public EntryRecorder(string identifier, RecordSettings settings)
    {
        Identifier = identifier;
        this.settings = settings;
        this.ResetHeader(ResourceStrings.GetString(148071));
    }

    /// <summary>
    /// Loaded lazily and cached. A null or empty result is fetched again on the next read.
    /// </summary>
    private string SourceLocation
    {
        get
        {
            if (string.IsNullOrEmpty(this.sourceLocation))
            {
                SettingLoader loader = new SettingLoader(Identifier) { session = this.session };
                loader.Execute();
                this.sourceLocation = loader.Value;
            }
            return this.sourceLocation;
        }
    }

    private string TargetLocation
    {
        get
        {
            if (string.IsNullOrEmpty(this.targetLocation))
            {
                SettingLoader loader = new SettingLoader(this.settings.TargetName) { session = this.session };
                loader.Execute();
                this.targetLocation = loader.Value;
            }
            return this.targetLocation;
        }
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        this.LogDisplay();
        this.Validate();
        // Validate throws before the put, so nothing is sent when a check fails.
        this.FetchPut(this.settings.ToXml(), null);
        this.LogAndSetInfo(string.Concat(ResourceStrings.GetString(147863), Identifier));
    }

    private void EnsureTargetExists()
    {
        ValidityChecker checker = new ValidityChecker(this.settings.TargetName) { session = this.session };
        checker.Execute();
        if (!checker.IsValid)
        {
            throw new Exception(ResourceStrings.GetString(147927));
        }
    }

    private void EnsurePermissions()
    {
        DetailsLoader loader = new DetailsLoader(this.settings.TargetName) { session = this.session };
        loader.Execute();
        if (this.HasRequiredRules(loader.Result.Rules))
        {
            return;
        }
        // When either kind is missing at level 3, both kinds are appended and the existing rules
        // are kept.
        loader.Result.Rules = loader.Result.Rules.Concat(new Rule2[]
        {
            new Rule2 { Scope = new TypeScope(), Kind = 1 },
            new Rule2 { Scope = new TypeScope(), Kind = 2 }
        }).ToArray();
        new ResultTask(this.settings.TargetName, loader.Result) { session = this.session }.Execute();
    }

    private bool HasRequiredRules(Rule2[] rules)
    {
        // Only rules whose scope level is 3 count, and both kind 1 and kind 2 must be present. An
        // empty array returns false.
        var scoped = rules.Where(rule => 3 == rule.Scope.Level);
        bool hasFirst = scoped.Where(rule => 1 == rule.Kind).Any();
        bool hasSecond = scoped.Where(rule => 2 == rule.Kind).Any();
        return hasFirst & hasSecond;
    }

    private void EnsureSameLocation()
    {
        if (this.SourceLocation != this.TargetLocation)
        {
            throw new Exception(ResourceStrings.GetString(147803));
        }
    }

    /// <summary>
    /// Order matters. The target must exist before its location is read, and its rules are changed
    /// only after both checks pass.
    /// </summary>
    private void Validate()
    {
        this.EnsureTargetExists();
        this.EnsureSameLocation();
        this.EnsurePermissions();
    }
}
