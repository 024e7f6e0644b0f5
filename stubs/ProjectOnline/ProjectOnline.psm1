# Stand-in for the ProjectOnline product and its Project Online server (outside code): answers
# from the projects kept in projects.json (or the file named by PROJECTS_FILE).

function Get-Site([string] $SiteUrl) {
    $file = if ($env:PROJECTS_FILE) { $env:PROJECTS_FILE } else { Join-Path $PSScriptRoot 'projects.json' }
    @((Get-Content -Raw $file | ConvertFrom-Json).sites.$SiteUrl)
}

function Get-Projects([string] $InputJson) {
    $request = $InputJson | ConvertFrom-Json
    ConvertTo-Json -Compress -InputObject @(Get-Site $request.siteUrl | Where-Object { $_ } | ForEach-Object { @{ name = $_.name; owner = $_.owner; tasks = @($_.tasks).Count } })
}

function Get-ProjectSummary([string] $InputJson) {
    $request = $InputJson | ConvertFrom-Json
    $project = Get-Site $request.siteUrl | Where-Object { $_.name -eq $request.projectName } | Select-Object -First 1
    if ($null -eq $project) { return '' }
    $work = ($project.tasks | Measure-Object -Property work -Sum).Sum
    $done = ($project.tasks | ForEach-Object { $_.work * $_.percentComplete / 100 } | Measure-Object -Sum).Sum
    @{ name = $project.name; tasks = @($project.tasks).Count; work = $work; percentComplete = [math]::Round(100 * $done / $work, 1) } | ConvertTo-Json -Compress
}

Export-ModuleMember -Function Get-Projects, Get-ProjectSummary
