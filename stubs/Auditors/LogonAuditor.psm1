# Stand-in for the LogonAuditor product (outside code): summarises the logon events kept in
# logon-events.json (or the file named by LOGON_EVENTS_FILE) per user within a time range.

function Get-LogonSummary([string] $InputJson) {
    $request = $InputJson | ConvertFrom-Json
    $file = if ($env:LOGON_EVENTS_FILE) { $env:LOGON_EVENTS_FILE } else { Join-Path $PSScriptRoot 'logon-events.json' }
    $from = if ($request.from) { [datetime]$request.from } else { [datetime]::MinValue }
    $to = if ($request.to) { [datetime]$request.to } else { [datetime]::MaxValue }
    $events = (Get-Content -Raw $file | ConvertFrom-Json).events | Where-Object { $_.time -ge $from -and $_.time -le $to }
    $summary = [ordered]@{}
    foreach ($group in ($events | Group-Object userName | Sort-Object Name)) {
        $summary[$group.Name] = [ordered]@{ success = @($group.Group | Where-Object success).Count; failure = @($group.Group | Where-Object { -not $_.success }).Count }
    }
    $summary | ConvertTo-Json -Compress
}

Export-ModuleMember -Function Get-LogonSummary
